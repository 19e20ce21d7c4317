/*
 * Ends external editing of monitored documents for the view model. Each public action takes either
 * an array of monitor items or null, and null falls back to the single document held in Model.
 * Accepting writes the edited file back through dokumentenManagement as an external update and
 * removes it from the monitor. Cancelling only removes it from the monitor, and opening starts
 * each file that still exists. Every public action then calls Model.Finish when Model is set, so
 * Finish must be set in that case.
 */
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Dokumente.Data;
using System.Diagnostics;
using System.IO;

namespace VELVORA.GEObüro.Dokumente.Controller
{
    /// <summary>
    /// Controller for <see cref="DokumentBearbeitungsEndeViewModel"/>
    /// </summary>
    public class DokumentBearbeitungsEndeController : IDokumentBearbeitungsEndeController
    {
        #region Fields

        private readonly IDokumentenManagement dokumentenManagement;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates new <see cref="DokumentBearbeitungsEndeController"/>
        /// </summary>
        /// <param name="dokumentenManagement"></param>
        public DokumentBearbeitungsEndeController(IDokumentenManagement dokumentenManagement)
        {
            this.dokumentenManagement = dokumentenManagement;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Connected model
        /// </summary>
        public DokumentBearbeitungsEndeViewModel Model { get; set; }

        #endregion

        #region Methods
        #region AcceptChanges
        /// <summary>
        /// Set values to acceptable on document in monitor
        /// </summary>
        /// <param name="items"></param>
        public void AcceptChanges(IDokumentMonitorItem[] items)
        {
            // A null array means the dialog's own document, so Model must be set because its DocId
            // and FilePath are read directly. If one item throws, the remaining items are not
            // processed and Finish is not called.
            if (items == null)
            {
                AcceptChanges();
            }
            else
            {
                foreach (var item in items)
                {
                    AcceptChanges(item.DokumentId, item.Dateipfad);
                }
            }

            Model?.Finish();
        }

        /// <summary>
        /// The write-back runs between disabling and re-enabling the print-document flag. The
        /// finally block re-enables the flag even when removal, update or temp-file deletion
        /// throws.
        /// </summary>
        private void AcceptChanges(int docId, string path)
        {
            try
            {
                dokumentenManagement.DokumentRepository.SetDruckDokumentAktiv(docId, false);

                dokumentenManagement.DokumentRepository.RemoveFromMonitor(path);
                // The monitor entry is removed before the update. The temporary file is deleted
                // only after Update has run for that path.
                dokumentenManagement.Update(docId, path, null, DokumentStatus.UpdateExtern); // Danach gültige-Version für alle Beteiligten ersetzen
                dokumentenManagement.DokumentRepository.DeleteIfTempFile(path);
            }
            finally
            {
                dokumentenManagement.DokumentRepository.SetDruckDokumentAktiv(docId, true);
            }
        }

        private void AcceptChanges()
        {
            AcceptChanges(Model.DocId, Model.FilePath);
        }

        #endregion

        #region Abort
        /// <summary>
        /// Set values to abortable on document in monitor
        /// </summary>
        /// <param name="items"></param>
        public void CancelChanges(IDokumentMonitorItem[] items)
        {
            if (items == null)
            {
                CancelChanges();
            }
            else
            {
                foreach (var item in items)
                {
                    CancelChanges(item.Dateipfad);
                }
            }

            Model?.Finish();
        }

        /// <summary>
        /// Cancelling leaves the stored document untouched and only drops the monitor entry for the
        /// path.
        /// </summary>
        private void CancelChanges(string path)
        {
            dokumentenManagement.DokumentRepository.RemoveFromMonitor(path);
        }

        private void CancelChanges()
        {
            CancelChanges(Model.FilePath);
        }
        #endregion

        #region OpenMonitorItem
        /// <summary>
        /// Open document with given process
        /// </summary>
        /// <param name="items"></param>
        public void Open(IDokumentMonitorItem[] items)
        {
            if (items == null)
            {
                Open();
            }
            else
            {
                foreach (var item in items)
                {
                    Open(item.Dateipfad);
                }
            }

            Model?.Finish();
        }

        private void Open()
        {
            Open(Model.FilePath);
        }

        private void Open(string filePath)
        {
            // Paths that no longer exist are skipped without error, so an item list still reaches
            // Finish when some files are gone.
            if (File.Exists(filePath))
            {
                Process.Start(filePath);
            }
        }
        #endregion
        #endregion
    }
}
