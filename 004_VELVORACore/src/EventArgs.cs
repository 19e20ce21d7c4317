/*
 * Event arguments that carry one settable value. The implicit conversion lets a plain T be passed
 * wherever EventArgs<T> is expected.
 */
using VELVORA.Core.Contracts;
using System;

namespace VELVORA.Core
{
    public class EventArgs<T> : EventArgs, IEventArgs<T>
    {
        public EventArgs()
        {
        }

        public EventArgs(T value) : this()
        {
            Value = value;
        }

        public T Value { get; set; }

        public static implicit operator EventArgs<T>(T item)
        {
            return new EventArgs<T>(item);
        }
    }
}
