using System;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Forms.Data
{
    public class SystemInfo : ISystemInfo
    {
        /// <summary>
        /// In a terminal server session the name of the machine the user sits at, else this machine's name.
        /// </summary>
        public string GetClientName()
        {
            var clientName = SystemInformation.TerminalServerSession ? Environment.GetEnvironmentVariable("CLIENTNAME") : null;
            return string.IsNullOrEmpty(clientName) ? Environment.MachineName : clientName;
        }
    }
}
