/*
 * Finds the network path behind a mapped drive letter by running a hidden "net use X:" and reading
 * its output.
 */
using System.Diagnostics;

namespace VELVORA.Core.IO
{
    public class FileShare
    {
        public static string GetUncSourcePathOrNull(char driveLetter)
        {
            var proc = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "net",
                    Arguments = $"use {driveLetter}:",
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                },
            };
            proc.Start();
            string output = proc.StandardOutput.ReadToEnd();
            // Output is read to the end before WaitForExit so a full redirect buffer cannot block
            // the child process.
            proc.WaitForExit();

            // Splits on CR and LF and drops empty lines; the first line starting with either label
            // returns the rest, trimmed. Null means no such line was found, for example for an
            // unmapped drive.
            foreach (string line in output.Split(System.Environment.NewLine.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries))
                if (line.StartsWith("Remote name") || line.StartsWith("Remotename"))
                    return line.Replace("Remote name", "").Replace("Remotename", "").Trim();
            return null;
        }
    }
}
