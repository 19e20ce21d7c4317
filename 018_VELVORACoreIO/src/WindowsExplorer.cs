/*
 * Starts explorer.exe through Process.Start, either opening a path or, with the /select argument,
 * showing the quoted path with that item selected.
 */
using System.Diagnostics;

namespace VELVORA.Core.IO
{
    public class WindowsExplorer
    {
        public void OpenPathAndSelectFile(string path)
        {
            string cmd = "/select, \"" + path + "\"";
            Process.Start("explorer.exe", cmd);
        }

        public void OpenPath(string path)
        {
            Process.Start(new ProcessStartInfo("explorer.exe", path));
        }
    }
}
