/*
 * Declares Init and Exit calls and an Exiting event for the application.
 */
using System;

namespace VELVORA.Core.Contracts
{
    public interface IApplicationController
    {
        event EventHandler Exiting;

        void Init();
        void Exit();
    }
}
