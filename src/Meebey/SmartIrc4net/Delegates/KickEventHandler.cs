/*
 * Callback signature for a kick: channel, kicked victim, kicker, reason text, message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void KickEventHandler(string channel, string victim, string who, string reason, Data ircdata);

}
