/*
 * Declares three movie kinds, SINGLE, RAR and HJSPLIT, numbered 0 to 2.
 */
namespace RapidWare.Classes.Live
{
    public enum MovieType
    {
        SINGLE, RAR, HJSPLIT
    }
}
