/*
 * Callback signature for a ping, receiving only its data as one string.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void PingEventHandler(string data);

}
