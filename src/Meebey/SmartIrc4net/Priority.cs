/*
 * Declares six int-backed priority levels, from Low (0) up to Critical (5).
 */
namespace Meebey.SmartIrc4net
{
    public enum Priority : int
    {
        Low,
        BelowMedium,
        Medium,
        AboveMedium,
        High,
        Critical,
    }
}
