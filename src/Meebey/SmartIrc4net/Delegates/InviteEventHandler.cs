/*
 * Callback signature for an invite: who invited, to which channel, and message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void InviteEventHandler(string inviter, string channel, Data ircdata);

}
