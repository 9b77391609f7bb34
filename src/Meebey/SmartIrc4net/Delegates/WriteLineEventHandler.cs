/*
 * Callback signature receiving one raw line that was written, as a string.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void WriteLineEventHandler(string rawline);

}
