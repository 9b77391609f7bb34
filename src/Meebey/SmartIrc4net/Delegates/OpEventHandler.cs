/*
 * Callback signature for an op: channel, who acted, whom it targets, message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void OpEventHandler(string channel, string who, string whom, Data ircdata);

}
