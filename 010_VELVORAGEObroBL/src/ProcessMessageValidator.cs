/*
 * Decides whether a received IProcessMessage should be handled by the running process.
 * IsValidForReceive applies its checks in order and rejects at the first failure: a null message,
 * no logged-in user, or no table lookup supplied. It also rejects a host or user that does not
 * match according to ProcessMessageAnalyser, and a table whose process name differs from the
 * current one.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;
using System.Diagnostics;
using System;
using VELVORA.Terminkalender.Contracts;

namespace VELVORA.GEObüro.BL
{
    public class ProcessMessageValidator : IProcessMessageValidator
    {
        private readonly Func<string, IProcess> getProcessByTable;
        /// <summary>
        /// A static override used instead of the real process name whenever it is not null; it
        /// applies to all instances.
        /// </summary>
        public static string ForceCurrentProcessName;
        private readonly ProcessMessageAnalyser analyser;

        public ProcessMessageValidator(ProcessMessageAnalyser analyser, Func<string, IProcess> getProcessByTable = null)
        {
            this.getProcessByTable = getProcessByTable;
            this.analyser = analyser;
        }


        public bool IsValidForReceive(IProcessMessage message)
        {
            if (message == null)
                return false;
            if (!analyser.IsUserLoggedIn())
                return false;
            // Checked before IsCommandForThisApplication, which calls getProcessByTable without a
            // null check.
            if (!CanProcessCommands())
                return false;
            if (!ProcessMessageAnalyser.IsForAllHosts(message) && !ProcessMessageAnalyser.IsForThisHost(message))
                return false;
            if (!analyser.IsLoggedInUserReceiverOf(message) && !analyser.AreAllUsersReceiverOf(message))
                return false;
            if (!IsCommandForThisApplication(message))
                return false;
            return true;
        }
        private bool CanProcessCommands()
        {
            return getProcessByTable != null;
        }
        private bool IsCommandForThisApplication(IProcessMessage message)
        {
            var name = getProcessByTable(message.Table)?.ProcessName;
            var currentProcessName = GetCurrentProcessName();
            // The match ignores case; if the lookup returns null, the name is null and the message
            // is rejected.
            return string.Equals(name, currentProcessName, StringComparison.OrdinalIgnoreCase);
        }
        private string GetCurrentProcessName()
        {
            if (ForceCurrentProcessName != null)
                return ForceCurrentProcessName;
            return Process.GetCurrentProcess().ProcessName;
        }
    }
}
