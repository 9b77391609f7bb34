/*
 * Callback signature for a deop: channel, who acted, whom it targets, message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void DeopEventHandler(string channel, string who, string whom, Data ircdata);

}
