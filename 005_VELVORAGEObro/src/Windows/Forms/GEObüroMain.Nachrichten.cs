using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// The work behind the messages that companion programs send to the main window, the window's
    /// active form and the size of the database.
    /// </summary>
    public partial class GEObüroMain
    {
        /// <summary>
        /// The groups under which the wrappers of the sub menus number their items.
        /// TechnischeDaten uses 1, ExterneProgramme 2 and Rechnung 4.
        /// </summary>
        public static class Rechte
        {
            public const int SqlScript = 3;
            public const int DokumentLesen = 5;
        }

        /// <summary>
        /// The form the user works in: the active floating document, else the active MDI child.
        /// </summary>
        public Form ActiveMdiForm => DocumentActivationMonitor.GetFormFromActiveDocument(tabbedView1) ?? ActiveMdiChild;

        #region Nachrichten anderer Programme

        /// <summary>
        /// A companion program has written its result to the database: the main window comes to
        /// the front and the active form shows the data anew.
        /// </summary>
        private void ShowActivate_ResultFileRead()
        {
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;

            Activate();

            if (ActiveMdiForm is FormDetail formDetail && formDetail.ObjektController != null)
                formDetail.ObjektController.OnAktualisieren();
        }

        /// <summary>
        /// Outlook asks to store the mail selected there with a case.
        /// </summary>
        private void InvokeOutlookMailRead()
        {
            AktivierenUndEmailSpeichern();
        }

        /// <summary>
        /// Outlook hands over the entry ID of a sent mail; it is kept until ShowMail asks to store
        /// the mails. The terminator that the sender counts in the data is dropped.
        /// </summary>
        private void OutlookDrop(string entryID)
        {
            entryID = entryID?.TrimEnd('\0');
            if (!string.IsNullOrEmpty(entryID) && !entryIDs.Contains(entryID))
                entryIDs.Add(entryID);
        }

        /// <summary>
        /// Outlook, whose window the handle names, has sent the mails handed over before: they are
        /// stored with cases when the setting says so or the user agrees. Either way they are
        /// forgotten afterwards.
        /// </summary>
        private void ShowOutlookMail(IntPtr outlookWindow)
        {
            if (entryIDs.Count == 0)
                return;

            try
            {
                if (ShouldSentMailSaved(outlookWindow))
                    SaveSentMail();
            }
            finally
            {
                entryIDs.Clear();
            }
        }

        /// <summary>
        /// A companion program asks to show the order with the ID.
        /// </summary>
        private void ShowItemForId(int id)
        {
            ShowMdiForm("Auftrag", id);
            Activate();
        }

        /// <summary>
        /// A companion program hands over files, separated by '|' or line breaks, to be kept as
        /// the document of a new case. Several files go into one zip archive.
        /// </summary>
        private void ImportFiles(string files)
        {
            var dateien = (files ?? string.Empty)
                .Split(new[] { '|', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(f => f.Trim())
                .Where(File.Exists)
                .ToArray();

            if (dateien.Length == 0)
                return;

            string datei = dateien[0];
            if (dateien.Length > 1)
            {
                datei = GetTempFileNameWithoutExtension() + ".zip";
                new Zip(datei).AddFiles(dateien, false);
            }

            SetzeVorgang(datei, Path.GetFileName(dateien[0]), false, null, null, false, File.GetLastWriteTime(dateien[0]));
        }

        #endregion

        /// <summary>
        /// The space that the data files of the database take, in megabytes.
        /// </summary>
        private static double GetDatabaseSizeInMegabytes()
        {
            var gigabytes = GBDB.Instance.ExecuteScalar<decimal?>(VELVORA.Core.Data.Queries.Database.SelectBelegterDatenbankspeicherInGByte) ?? 0m;
            return (double)gigabytes * 1024;
        }
    }
}
