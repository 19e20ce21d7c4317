/*
 * Declares a trigger with Start, Stop and a Triggered event.
 */
using System;

namespace VELVORA.Core.Contracts
{
    public interface ITimeTrigger
    {
        event EventHandler Triggered;

        void Start();
        void Stop();
    }
}
