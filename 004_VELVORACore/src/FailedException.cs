/*
 * An exception type with the standard set of constructors: none, message, message plus inner
 * exception, and serialization.
 */
using System;
using System.Runtime.Serialization;

namespace VELVORA.Core
{
    [Serializable()]
    public class FailedException : Exception
    {
        public FailedException()
        {
        }

        public FailedException(String message) : base(message)
        {
        }

        public FailedException(String message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// The serialization constructor, used by binary formatters to rebuild the exception.
        /// </summary>
        protected FailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
