/*
 * Callback signature for an error event: the error text plus the message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void ErrorEventHandler(string message, Data ircdata);

}
