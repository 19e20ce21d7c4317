/*
 * Polls a file until it can be opened for read/write, sleeping between tries, and reports whether
 * it had to wait at all.
 */
using NLog;
using System;
using System.IO;
using System.Threading;

namespace VELVORA.Core.IO
{
    public class FileLock
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static bool WaitFor(string fileName,
                                   Action<int> sleep,
                                   CancellationToken token,
                                   bool onlyCancelIsAllowed = false)
        {
            LogWriter.Trace(Logger, typeof(FileLock), $"WaitFor begin");
            // An already-cancelled token returns false before any check.
            if (token.IsCancellationRequested)
                return false;
            var blockings = 0;
            var isLocked = true;
            bool isModifiable;
            do
            {
                // With onlyCancelIsAllowed the file counts as present and locked regardless, so
                // only cancellation ends the loop. A missing file ends it at once.
                isModifiable = onlyCancelIsAllowed || File.Exists(fileName);
                if (isModifiable)
                {
                    isLocked = onlyCancelIsAllowed || IsFileLocked(fileName);
                    if (isLocked)
                    {
                        // Each locked round sleeps 500 ms and then calls the sleep callback with
                        // the number of earlier rounds.
                        Thread.Sleep(500);
                        sleep(blockings);
                    }
                }
                blockings++;
            }
            while (isModifiable && isLocked && !token.IsCancellationRequested);
            LogWriter.Trace(Logger, typeof(FileLock), $"WaitFor return Blockierungen:{blockings}");
            // The counter also counts the final round. A file that is free at once gives 1, which
            // returns false. One locked round followed by a free one gives 2, which returns true.
            // A missing file gives 1, which returns false.
            return blockings > 1;
        }

        public static bool IsFileLocked(string fileName)
        {
            try
            {
                // The file is opened only as a probe and closed at once.
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite))
                {
                    return false;
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Denied access is reported as unlocked, so WaitFor does not wait on it. Any other
                // exception, such as a sharing violation or a missing file, counts as locked.
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }
    }
}
