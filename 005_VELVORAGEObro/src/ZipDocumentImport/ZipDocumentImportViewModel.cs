using System;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.ZipDocumentImport
{
    /// <summary>
    /// The choices of the zip document import (from which date, whether imported files are
    /// deleted) and its progress: the controller announces the step count and reports each
    /// document; the abort command makes the controller skip the remaining documents.
    /// </summary>
    public class ZipDocumentImportViewModel : IProgressInfo
    {
        public ZipDocumentImportViewModel()
        {
            AbortCommand = new DefaultCommand(o => CancelImportFlag = true);
        }

        /// <summary>Documents stored in the zip archive from this date on are imported.</summary>
        public DateTime? ImportFromDate { get; set; } = DateTime.Today;

        public bool DeleteSuccessfullyImported { get; set; }

        public bool CancelImportFlag { get; private set; }

        public string ActionName => "Zip-Dokumente importieren";

        public int ProgressStepCount { get; set; }

        public DefaultCommand AbortCommand { get; }

        public event EventHandler BeginProgress;

        public event EventHandler EndProgress;

        public event EventHandler Progressing;

        public void RaiseProgressing()
        {
            Progressing?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs the import between BeginProgress and EndProgress, with the abort flag cleared.
        /// </summary>
        public void RunImport(Action import)
        {
            CancelImportFlag = false;
            BeginProgress?.Invoke(this, EventArgs.Empty);
            try
            {
                import();
            }
            finally
            {
                EndProgress?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
