/*
 * Exports a stored e-invoice document to a location the user picks. Export asks for a target path
 * through a save dialog limited to XML files. If the dialog returns null or empty, it stops with
 * OperationCanceledException, which the editor controller swallows as a quiet abort. Otherwise it
 * copies the file that the document store returns for the id onto that target.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using System;
using System.IO;

namespace VELVORA.GEObüro.XRechnungEditor.IO
{
    public class ERechnungFileExporter
    {
        private readonly IServiceCreator<IUserCommunicator> userCommunicator;
        private readonly IDokumentenManagement dokumentenManagement;

        public ERechnungFileExporter(IServiceCreator<IUserCommunicator> userCommunicator, IDokumentenManagement dokumentenManagement)
        {
            this.userCommunicator = userCommunicator;
            this.dokumentenManagement = dokumentenManagement;
        }

        /// <summary>
        /// The path is asked for and checked before the document store is queried, so a cancelled
        /// dialog ends the export without touching the store.
        /// </summary>
        public void Export(int docId, string initialFileName)
        {
            var exportPath = AskUserForPath(initialFileName);
            ValidatePath(exportPath);
            SaveXRechnungAsFile(docId, exportPath);
        }

        /// <summary>
        /// Null or empty is how the dialog reports a cancel. Turning it into
        /// OperationCanceledException lets callers tell cancelling apart from a real error.
        /// </summary>
        private static void ValidatePath(string exportPath)
        {
            if (string.IsNullOrEmpty(exportPath))
                throw new OperationCanceledException();
        }

        private string AskUserForPath(string initialFileName)
        {
            var communicator = userCommunicator.Create();
            var filter = "(*.xml)|*.xml";
            var dialogTitle = "E-Rechnung speichern unter";
            var defaultExtension = ".xml";
            return communicator.AskForSaveFile(initialFileName, filter, dialogTitle, defaultExtension, null);
        }

        private void SaveXRechnungAsFile(int docId, string saveAsFileName)
        {
            var tempPath = dokumentenManagement.GetDokumentFilePath(docId, true, false, "E-Rechnung exportiert.");
            // The file at the path returned by the document store is copied. This overload of
            // File.Copy overwrites an existing target, as confirmed in the save dialog.
            File.Copy(tempPath, saveAsFileName, true);
        }
    }
}
