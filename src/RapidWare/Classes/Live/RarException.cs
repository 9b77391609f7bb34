/*
 * Exception type that carries only an error message.
 */
namespace RapidWare.Classes.Live
{
    class RarException : System.Exception
    {
        public RarException(string errorMessage) : base(errorMessage)
        {
            
        }
        
    }
}
