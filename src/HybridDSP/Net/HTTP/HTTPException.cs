/*
 * Defines the HTTP exception types: HTTPException passes a caller-supplied message to Exception,
 * and its two subclasses derive from it, one always using the fixed text "No Message".
 */
using System;

namespace HybridDSP.Net.HTTP
{
    public class HTTPException : Exception
    {
        public HTTPException(string message)
            : base(message)
        {
        }
    }

    public class HTTPNoMessageException : HTTPException
    {
        public HTTPNoMessageException()
            : base("No Message")

        {
        }
    }

    public class HTTPMessageException : HTTPException
    {
        public HTTPMessageException(string message)
            : base(message)
        {
        }
    }
}
