/*
 * Writes timestamped lines to a text file named after the subject, optionally with the current
 * minute in the name. The first Write after construction or NewLog fixes the file name and deletes
 * any existing file of that name, so each log run starts empty. Every Write then opens the file in
 * append mode for a single line.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace VELVORA.GEObüro.IO
{
    public class TextFileLogger : ILogger
    {
        private readonly bool minuteFile;
        private readonly string folderPath;
        private readonly string subject;
        private string fileName;
        private bool createNew;

        public TextFileLogger(string folderPath, string subject, bool minuteFile = false)
        {
            this.minuteFile = minuteFile;
            this.subject = subject;
            this.folderPath = folderPath;

            createNew = true;
        }

        private string GetFileName()
        {
            // With minuteFile the name is fixed when a run starts, so a run lasting several
            // minutes stays in one file, and a new run in the same minute clears and reuses it.
            string file = minuteFile ? subject + "_" + DateTime.Now.ToString("yyMMddHHmm") + ".txt" : subject + ".txt";

            return Path.Combine(folderPath, file);
        }

        public void NewLog()
        {
            createNew = true;
        }

        public void Write(string action, string text)
        {
            if (createNew)
            {
                createNew = false;

                fileName = GetFileName();

                if (File.Exists(fileName))
                    File.Delete(fileName);
            }

            using (var logfile = new FileStream(fileName, FileMode.Append))
            {
                using (var writer = new StreamWriter(logfile))
                {
                    writer.WriteLine($"{DateTime.Now} {action}: {text}");
                }
            }
        }

        public void OpenLogFile()
        {
            // fileName is set only by Write, so this needs at least one prior Write.
            Process.Start(fileName);
        }

        public bool ExistsLog()
        {
            // False before the first Write and after the file has been removed from disk.
            return !string.IsNullOrEmpty(fileName) && File.Exists(fileName);
        }
    }
}
