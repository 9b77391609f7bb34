/*
 * Callback signature for an action event: the action text plus the message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void ActionEventHandler(string action, Data ircdata);

}
