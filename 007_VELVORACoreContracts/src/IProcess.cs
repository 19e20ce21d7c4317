/*
 * Declares BringToFront with a bool result, BringToFrontOrRun, a process count, its name, and the
 * System.Diagnostics Process.
 */
using System.Diagnostics;

namespace VELVORA.Core.Contracts
{
    public interface IProcess
    {
        bool BringToFront();
        int GetProcessCount();
        Process GetProcess();
        string ProcessName { get; }
        void BringToFrontOrRun();
    }
}
