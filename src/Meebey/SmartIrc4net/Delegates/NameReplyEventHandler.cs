/*
 * Callback signature for a name reply: channel, an array of user entries, message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void NameReplyEventHandler(string channel, string[] userlist, Data ircdata);

}
