/*
 * Defines an exception type that passes an optional message and inner exception to Exception.
 */
using System;

namespace MaszynaTuringa
{
    public class TuringException : Exception
    {
        public TuringException(string message = null, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }
}
