using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace VELVORA.Core
{
    public class FileManager
    {
        public string FileName { get; private set; }

        [DllImport("shell32.dll")]
        static extern long ShellExecute(int hwnd, string cmd, string file, string param1, string param2, int swmode);

        public FileManager(string fileName)
        {
            FileName = fileName;
        }

        /// <summary>
        /// Launch the application to open the file. The OpenAs Windows dialog is 
        /// presented if the file is not associated with any application.
        /// </summary>
        public void OpenAs()
        {
            // rundll32 calls the OpenAs_RunDLL entry of shell32 with the file name as its
            // argument.
            string command = string.Format("shell32.dll, OpenAs_RunDLL {0}", FileName);

            // A zero handle gives the dialog no owner window, and 1 shows it normally.
            ShellExecute(0, "open", "rundll32.exe",
                    command,
                    null, 1);

        }

        /// <summary>
        /// Removes invalid characters from a filename. The default replacement character is '_' but
        /// this can be overridden with the replaceInvalidCharsWith parameter.
        /// </summary>
        public static string GetValidFileNameFrom(string fileName, string replaceInvalidCharsWith = "_")
        {
            // Escaping keeps characters such as the backslash from being read as regex syntax
            // inside the character class.
            var invalidchars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            // Each invalid character is replaced on its own, so "a:b?c" becomes "a_b_c" and "a::b"
            // becomes "a__b".
            var regexString = "[" + invalidchars + "]";
            return System.Text.RegularExpressions.Regex.Replace(fileName, regexString, replaceInvalidCharsWith);
        }
    }
}
