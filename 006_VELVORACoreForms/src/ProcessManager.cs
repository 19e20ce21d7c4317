using System;
using System.Diagnostics;
using System.IO;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Win32API;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// The program at one executable path: finds its running process, brings it to the front or starts it.
    /// </summary>
    public class ProcessManager : IProcess
    {
        private readonly string executablePath;

        public ProcessManager(string executablePath)
        {
            this.executablePath = executablePath;
        }

        /// <summary>
        /// Raised with the process that BringToFrontOrRun started.
        /// </summary>
        public event EventHandler<EventArgs<Process>> ProcessStarted;

        public string ProcessName => Path.GetFileNameWithoutExtension(executablePath);

        public int GetProcessCount() => Process.GetProcessesByName(ProcessName).Length;

        public Process GetProcess()
        {
            var processes = Process.GetProcessesByName(ProcessName);
            return processes.Length > 0 ? processes[0] : null;
        }

        public bool BringToFront()
        {
            var process = GetProcess();
            if (process == null)
                return false;
            APIsUser32.SetForegroundWindow(process.MainWindowHandle);
            return true;
        }

        public void BringToFrontOrRun()
        {
            if (BringToFront())
                return;
            var process = Process.Start(executablePath);
            ProcessStarted?.Invoke(this, new EventArgs<Process>(process));
        }
    }
}
