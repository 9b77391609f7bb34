/*
 * Callback signature for a voice: channel, who acted, whom it targets, message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void VoiceEventHandler(string channel, string who, string whom, Data ircdata);

}
