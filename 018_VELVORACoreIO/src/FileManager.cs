/*
 * Wraps Windows-specific file handling: an instance shows the shell "Open with" dialog for the
 * file name it holds, while static helpers probe access, sanitize names and read or change NTFS
 * compression. CanCompress combines the read and write probes, which both go through file
 * attributes. IsCompressedRecursively reads the Compressed attribute of a directory tree, and
 * SetCompression changes it by running compact.exe and blocking until it exits.
 */
namespace VELVORA.Core.IO
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Linq;
    using System.Text.RegularExpressions;

    public class FileManager
    {
        public string FileName { get; private set; }

        public FileManager(string fileName)
        {
            this.FileName = fileName;
        }

        /// <summary>
        /// Runs rundll32 with the shell32 OpenAs_RunDLL entry point to show the "Open with" dialog
        /// for FileName; show mode 1 is a normal window, and the return value of ShellExecute is
        /// ignored.
        /// </summary>
        public void OpenAs()
        {
            string parameters = string.Format("shell32.dll, OpenAs_RunDLL {0}", FileName);
            ShellExecute(0, "open", "rundll32.exe", parameters, null, 1);
        }
        [DllImport("shell32.dll")]
        private static extern long ShellExecute(int hwnd, string cmd, string file, string param1, string param2, int swmode);

        /// <summary>
        /// Prüft, ob die Dateien und Unterdateien komprimiert oder dekomprimiert werden dürfen
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool CanCompress(string path)
        {
            return HasReadAccess(path) && HasWriteAccess(path);
        }

        /// <summary>
        /// Ersetzt im übergebenen Dateinamen alle ungültigen Zeichen
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="replaceInvalidCharsWith"></param>
        /// <returns></returns>
        public static string GetValidFileNameFrom(string fileName, string replaceInvalidCharsWith = "_")
        {
            // Escaping the whole invalid-character set lets it be placed inside one regex
            // character class, so each invalid character is replaced on its own; on Windows, "a:b"
            // becomes "a_b" with the default replacement.
            string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            string invalidRegStr = string.Format(@"[{0}]", invalidChars);
            return Regex.Replace(fileName, invalidRegStr, replaceInvalidCharsWith);
        }

        /// <summary>
        /// Gibt zurück, ob die Attribute des übergebenen Pfads gelesen werden können
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool HasReadAccess(string path)
        {

            try
            {
                // Only the success of the attribute read matters; any exception, such as a missing
                // path or denied access, yields false.
                FileAttributes attributes = File.GetAttributes(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gibt zurück, ob die Attribute des übergebenen Pfads geschrieben werden können
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool HasWriteAccess(string path)
        {

            try
            {
                // Writing the unchanged attributes back tests whether they can be set without
                // altering the file; any failure yields false.
                FileAttributes attributes = File.GetAttributes(path);
                File.SetAttributes(path, attributes);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsCompressedRecursively(string path)
        {
            var subDirectories = GetSubDirectories(path);
            // The root and every nested directory must carry the Compressed attribute, while files
            // are not checked; a missing path throws instead of returning false.
            return new[] { path }.Concat(subDirectories).All(d => IsDirectoryCompressed(d));
        }

        private static bool IsDirectoryCompressed(string path)
        {
            return (File.GetAttributes(path) & FileAttributes.Compressed) == FileAttributes.Compressed;
        }

        private static string[] GetSubDirectories(string path)
        {
            var di = new DirectoryInfo(path);
            return di.GetDirectories("*", System.IO.SearchOption.AllDirectories).Select(d => d.FullName).ToArray();
        }

        public static void SetCompression(string path, bool compress)
        {
            string compactFirstParameter = compress ? "/C" : "/U";
            // Quotes are removed so the path cannot end the quoted /S argument early.
            string safePath = path?.Replace("\"", string.Empty);
            // /C compresses and /U uncompresses; /S applies the change to the whole tree and /I
            // keeps going after errors.
            string arguments = string.Format("{0} /S:\"{1}\" /I", compactFirstParameter, safePath);
            using (var proc = Process.Start(new ProcessStartInfo {
                                                                 FileName = "compact.exe",
                                                                 Arguments = arguments,
                                                                 CreateNoWindow = true,
                                                                 UseShellExecute = false,
                                                                 RedirectStandardOutput = true,
                                                                 RedirectStandardError = true
                                                                 })
            )
            {
                // The redirected output and error streams are read asynchronously with no handlers
                // attached, so the text is discarded while WaitForExit blocks until compact.exe
                // ends.
                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();
                proc.WaitForExit();
            }
        }
    }
}
