/*
 * Runs one import through delegates the caller supplies. Document management gives the file path,
 * the import function reports success as a bool, and only a successful import calls the mark
 * action; a failure is shown to the user.
 */
using System;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;

namespace VELVORA.GEObüro.DAL
{
    /// <summary>
    /// Takes over the ALKIS (NAS) data of a document: the import gets the document's file, and a
    /// successful import marks the transaction as imported.
    /// </summary>
    public class NasImporter
    {
        private readonly IDokumentenManagement dokumentenManagement;
        private readonly Lazy<IUserCommunicator> user;
        private readonly Func<string, bool> import;
        private readonly Action markAsImported;

        public NasImporter(IDokumentenManagement dokumentenManagement, Lazy<IUserCommunicator> user, Func<string, bool> import, Action markAsImported)
        {
            this.dokumentenManagement = dokumentenManagement;
            this.user = user;
            this.import = import;
            this.markAsImported = markAsImported;
        }

        public void NasImport(int dokumentId)
        {
            var datei = dokumentenManagement.GetDokumentFilePath(dokumentId, false, false, null);
            // A document without a file path ends quietly, with no import, no mark and no message.
            if (string.IsNullOrEmpty(datei))
            {
                return;
            }
            // This method catches no exception, so anything the import throws passes to the caller
            // and leaves the transaction unmarked.
            if (import(datei))
            {
                markAsImported();
            }
            else
            {
                user.Value.Error("ALKIS-Daten übernehmen", $"Die Datei \"{datei}\" konnte nicht übernommen werden.");
            }
        }
    }
}
