using System.Diagnostics;
using VELVORA.Core.Contracts.Services;

namespace VELVORA.Core.IO
{
    /// <summary>
    /// Opens a file or starts a program through the shell.
    /// </summary>
    public class ProcessService : IProcessService
    {
        public void Start(string name, string arguments = null, int? docId = null)
        {
            Process.Start(name, arguments ?? string.Empty);
        }
    }
}
