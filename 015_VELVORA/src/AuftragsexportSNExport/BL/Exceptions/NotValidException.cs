/*
 * Exception type for invalid input or state, with the three usual constructors passing message and
 * inner exception to Exception.
 */
using System;

namespace VELVORA.AuftragsexportSNExport.BL.Exceptions
{
    public class NotValidException : Exception
    {
        public NotValidException()
        {
        }

        public NotValidException(string message)
            : base(message)
        {
        }

        public NotValidException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
