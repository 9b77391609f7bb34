/*
 * Callback signature for a join: the channel, who joined, and the message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void JoinEventHandler(string channel, string who, Data ircdata);

}
