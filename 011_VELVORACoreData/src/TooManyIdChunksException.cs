/*
 * Exception that carries only a message and adds no members.
 */
using System;

namespace VELVORA.Core.Data
{
    public class TooManyIdChunksException : Exception
    {
        public TooManyIdChunksException(string message) : base(message)
        {
        }
    }
}
