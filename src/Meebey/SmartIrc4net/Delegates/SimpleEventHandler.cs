/*
 * Callback signature with no arguments, used here for connect and disconnect status events.
 */
namespace Meebey.SmartIrc4net.Delegates
{
    public delegate void SimpleEventHandler();

}
