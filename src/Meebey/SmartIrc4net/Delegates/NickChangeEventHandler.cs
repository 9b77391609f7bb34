/*
 * Callback signature for a nick change: old nickname, new nickname, and message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void NickChangeEventHandler(string oldnickname, string newnickname, Data ircdata);

}
