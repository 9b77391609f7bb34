/*
 * Callback signature for a quit: who quit, the quit message, and message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void QuitEventHandler(string who, string quitmessage, Data ircdata);

}
