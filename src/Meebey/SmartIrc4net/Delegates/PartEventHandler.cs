/*
 * Callback signature for a part: channel, who left, the part message, message data.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void PartEventHandler(string channel, string who, string partmessage, Data ircdata);

}
