/*
 * Callback signature receiving one raw line that was read, as a string.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void ReadLineEventHandler(string rawline);

}
