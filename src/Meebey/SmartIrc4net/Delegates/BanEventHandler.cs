/*
 * Callback signature for a ban: channel, who set it, the banned mask, message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void BanEventHandler(string channel, string who, string userhostmask, Data ircdata);

}
