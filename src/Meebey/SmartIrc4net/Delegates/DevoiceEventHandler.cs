/*
 * Callback signature for a devoice: channel, who acted, whom it targets, message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void DevoiceEventHandler(string channel, string who, string whom, Data ircdata);

}
