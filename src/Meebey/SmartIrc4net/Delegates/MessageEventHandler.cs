/*
 * Callback signature carrying only the message data, used here for messages and notices.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void MessageEventHandler(Data ircdata);

}
