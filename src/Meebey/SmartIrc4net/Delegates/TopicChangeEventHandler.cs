/*
 * Callback signature for a topic change: channel, who changed it, new topic, data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void TopicChangeEventHandler(string channel, string who, string newtopic, Data ircdata);
}
