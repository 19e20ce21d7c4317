namespace VELVORA.GEObüro.Forms
{
    using VELVORA.Core.Forms.Win32API;
    using NLog;
    using System;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using Timer = System.Windows.Forms.Timer;

    /// <summary>
    /// Klasse mit der es möglich wird, ein in GEObüro geöffnete Datei unter bestimmten Bedingungen
    /// im PDF-Format direkt zu drucken. Dafür wird ein PDF-Drucker verwendet, sofern dieser installiert ist.
    /// </summary>
    internal class PdfCreator : IDisposable
    {
        /// <summary>
        /// Maximum wait for the printed file in milliseconds (20 s).
        /// </summary>
        private const int pdfCreatorTimeOut = 20000;
        /// <summary>
        /// This is the Win32 show command SW_SHOWMINNOACTIVE: the printing application opens
        /// minimized without taking focus.
        /// </summary>
        private const int showMinimizedNoActivate = 7;
        private bool conversionCompleted;
        private readonly Timer cancelTimer;
        private readonly string destDirectory;
        private readonly string destFile;
        private readonly string destFilePath;
        private bool isDisposed;
        private Lazy<PdfCreatorRegistry> registry = new Lazy<PdfCreatorRegistry>(() =>
        {
            return new PdfCreatorRegistry();
        });

        /// <summary>
        /// Initialisiert eine neue <see cref="PdfCreator"/>-Instanz.
        /// </summary>
        /// <param name="destDirectory">Das Zielverzeichnis.</param>
        /// <param name="destDatei">Die Zieldatei.</param>
        public PdfCreator(string destDirectory, string destDatei)
        {
            this.destDirectory = destDirectory;
            destFile = destDatei;
            // destFile arrives as a full path from PdfConverter. Path.Combine returns a rooted
            // second argument unchanged, so destFilePath equals that path.
            destFilePath = Path.Combine(this.destDirectory, destFile);
            cancelTimer = new Timer();
            cancelTimer.Tick += timer1_Tick;
        }

        /// <summary>
        /// Druckt die übergebene Datei mit dem PDF-Creator.
        /// </summary>
        /// <param name="srcDatei">Dateipfad.</param>
        /// <returns>
        /// <see langword="true"/>, wenn die Datei erstellt wurde, ansonsten <see langword="false"/>.
        /// </returns>
        public bool Print(string srcDatei)
        {
            // Reset so that a repeated Print on the same instance cannot report an earlier
            // success.
            conversionCompleted = false;

            // A file left from an earlier run must not be taken for the result of this job.
            if (File.Exists(destFilePath))
            {
                File.Delete(destFilePath);
            }

            // The profile is written before the job is started, so the job is saved without
            // dialogs into destDirectory.
            registry.Value.SetFileSaveAs(destDirectory, destFile);
            StartCancelTimer();

            APIsShell.ShellExecute(
                IntPtr.Zero,
                "printto",
                srcDatei,
                registry.Value.PrimaryPrinterName,
                string.Empty,
                showMinimizedNoActivate);

            WaitForPdfCreator(destFilePath);
            StopCancelTimer();
            registry.Value.ResetProfile();

            return conversionCompleted;
        }

        private void StopCancelTimer()
        {
            cancelTimer.Stop();
        }

        private void StartCancelTimer()
        {
            cancelTimer.Interval = pdfCreatorTimeOut;
            cancelTimer.Start();
        }

        /// <summary>
        /// This blocks the calling thread for up to 20 s, polling every 100 ms. DoEvents is
        /// required because the Windows Forms timer ticks only through the message loop; without it
        /// the timeout could never end the loop.
        /// </summary>
        private void WaitForPdfCreator(string filePath)
        {
            while (!conversionCompleted && cancelTimer.Enabled)
            {
                Thread.Sleep(100);

                Application.DoEvents();
                SetConversionCompletedIfFileExists(filePath);
            }
        }

        /// <summary>
        /// Existence alone is not enough. The file counts as finished only once it can be opened
        /// for reading, which fails while the printer still holds it exclusively.
        /// </summary>
        private void SetConversionCompletedIfFileExists(string filePath)
        {
            if (File.Exists(filePath))
            {
                if (TryOpenReadingAndWritingWithoutExclusiveLock(filePath))
                {
                    conversionCompleted = true;
                }
            }
        }

        private bool TryOpenReadingAndWritingWithoutExclusiveLock(string filePath)
        {
            try
            {
                using (File.OpenRead(filePath))
                {
                }
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Single shot: disabling the timer is the timeout signal that WaitForPdfCreator checks.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            cancelTimer.Enabled = false;
        }

        #region IDisposable Support

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gibt die benutzten Ressourcen frei.
        /// </summary>
        /// <param name="disposing"><see langword="true"/>, wenn die Ressourcen freigegeben werden sollen, ansonsten <see langword="false"/>.</param>
        private void Dispose(bool disposing)
        {
            if (!this.isDisposed)
            {
                if (disposing)
                {
                    if (cancelTimer != null)
                    {
                        cancelTimer.Dispose();
                    }
                }
            }
            this.isDisposed = true;
        }

        /// <summary>
        /// Gibt die benutzten Ressourcen frei.
        /// </summary>
		~PdfCreator()
        {
            Dispose(false);
        }

        #endregion IDisposable Support
    }
}
