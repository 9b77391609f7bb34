/*
 * Callback signature for a topic reply: the channel, its topic text, message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void TopicEventHandler(string channel, string topic, Data ircdata);
}
