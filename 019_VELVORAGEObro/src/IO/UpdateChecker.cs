using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Lizenzen;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace VELVORA.GEObüro.IO
{
    /// <summary>
    /// Prüft mit dem externen UpdateCheck-Programm, ob eine neue Version verfügbar ist.
    /// </summary>
    internal class UpdateChecker
    {
        /// <summary>
        /// Einstellungen für den Aufruf des UpdateCheck-Programms
        /// </summary>
        private UpdateCheckIni updateCheckIni;

        /// <summary>
        /// Task, der den UpdateCheck startet
        /// </summary>
        private static Task startUpdateChecckerTask;

        /// <summary>
        /// Gibt an, ob die Updateprüfung aktiv ist (nur bei deutscher Kultur)
        /// </summary>
        public static bool IsActive => Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "de";


        /// <summary>
        /// standardconstructor
        /// </summary>
        /// <param name="lizenzManager"></param>
        public UpdateChecker(LizenzManager lizenzManager)
        {
            // The settings are read from the licence manager once here; CheckUpdate only tests
            // whether the ini file exists.
            this.updateCheckIni = new UpdateCheckIni(lizenzManager);
        }


        public void CheckUpdate(bool showDialog)
        {
            // Outside a German culture nothing is started and no exception can arise.
            if (IsActive)
                try
                {
                    if (updateCheckIni.Exist())
                    {
                        startUpdateChecckerTask = StartUpdateCheck(showDialog);
                        // The task is created cold, so it must be started here; the process itself
                        // is not awaited.
                        startUpdateChecckerTask.Start();
                    }
                }
                catch
                {
                    // Failures are swallowed for the silent background check and rethrown only
                    // when the user asked for the dialog.
                    if (showDialog)
                        throw;
                }
        }
        /// <summary>
        /// Startet den Task mit dem UpdateChecker in einem eigenen Thread
        /// </summary>
        private Task StartUpdateCheck(bool showDialog)
        {
            return new Task(() =>
            {
                using (var process = new Process())
                {
                    process.StartInfo.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateCheck.exe");
                    process.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    // The update URL is appended without quotes, unlike path and module.
                    process.StartInfo.Arguments = $"GEObüro \"{updateCheckIni.IniDefaultPath}\" \"{updateCheckIni.Module}\" {updateCheckIni.UpdateURL}";

                    if (showDialog)
                        process.StartInfo.Arguments += " show";

                    // Disposing the Process object only releases the handle; the started
                    // UpdateCheck.exe keeps running on its own.
                    process.Start();
                }
            });
        }
    }
}
