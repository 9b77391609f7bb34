/*
 * Callback signature for an unban: channel, who lifted it, the unbanned mask, data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void UnbanEventHandler(string channel, string who, string userhostmask, Data ircdata);

}
