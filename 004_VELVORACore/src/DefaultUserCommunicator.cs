/*
 * A settable static factory that creates an IUserCommunicator from an object. It is null until
 * assigned.
 */
using VELVORA.Core.Contracts;
using System;

namespace VELVORA.Core
{
    public class DefaultUserCommunicator
    {
        public static Func<object, IUserCommunicator> Create;
    }
}
