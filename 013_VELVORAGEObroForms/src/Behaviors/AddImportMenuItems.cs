/*
 * Adds an "Import" section to a context menu with two commands: one imports NAS data and one
 * imports Rechnungsdaten. Each command is built by its factory from predicates that read the
 * current selection through nameValue. It is then wrapped in a DefaultCommand together with the
 * shared canExecute gate. Both menu entries receive the selection's "#Dokument" id as their
 * parameter, and that id is read only when the entry asks for it.
 */
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Domain;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Contracts;
using System.Windows.Forms;
using System;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddImportMenuItems : BaseAddMenuItems
    {
        private readonly Func<object, bool> canExecute;
        private readonly INameValue nameValue;
        /// <summary>
        /// Wrapped in Lazy so the importer is created only when CreateItems first reads Value, not
        /// when this behavior is constructed.
        /// </summary>
        private readonly Lazy<NasImporter> nasImporter;
        private readonly IDokumentenManagement dokumentenManagement;
        private readonly Action markAsImported;
        private readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly Action<string> importRechnungdaten;

        public AddImportMenuItems(Func<object, bool> canExecute, INameValue nameValue, Lazy<NasImporter> nasImporter, IDokumentenManagement dokumentenManagement, Action markAsImported, Lazy<IUserCommunicator> userCommunicator, Action<string> importRechnungdaten)
        {
            this.importRechnungdaten = importRechnungdaten;
            this.userCommunicator = userCommunicator;
            this.dokumentenManagement = dokumentenManagement;
            this.markAsImported = markAsImported;
            this.nameValue = nameValue;
            this.nasImporter = nasImporter;
            this.canExecute = canExecute;
        }

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            ContextMenuExtention.AddSeparator(contextMenu, "Import");
            var aCommand = new DefaultCommand(NasDatenImport.CreateCommand(nasImporter.Value, IsNasVorgangsart, ExistEnde), canExecute);
            // The file-path resolver passes the document id to GetDokumentFilePath with the fixed
            // extra arguments true, false and null. The import action, the mark-as-imported
            // callback and the lazy communicator are passed through unchanged.
            var bCommand = new DefaultCommand(RechnungsdatenImportieren.CreateCommand(IsRechnungsdatenVorgangsart, ExistEnde, ExistAuftrag, (docId) => { return dokumentenManagement.GetDokumentFilePath(docId, true, false, null); }, importRechnungdaten, markAsImported, userCommunicator), canExecute);

            // The lambda ignores its argument and reads the document id at call time, so it
            // reflects whatever selection nameValue holds at that moment.
            ContextMenuExtention.AddCommand(contextMenu, NasDatenImport.Text, NasDatenImport.Icon, aCommand, (o) => { return GetDokumentId(); });
            ContextMenuExtention.AddCommand(contextMenu, RechnungsdatenImportieren.Text, RechnungsdatenImportieren.Icon, bCommand, (o) => { return GetDokumentId(); });

            return new ICommand[] { aCommand, bCommand };
        }

        private int? GetDokumentId()
        {
            // Any value that is not a boxed int, such as null, DBNull or an array, gives null.
            return nameValue.GetValue("#Dokument") as int?;
        }

        private bool ExistEnde()
        {
            // True only for a DateTime; a missing, null or differently typed "Ende" counts as not
            // set.
            return nameValue.GetValue("Ende") is DateTime;
        }

        private bool ExistAuftrag()
        {
            return nameValue.GetValue("#Auftrag") is int;
        }

        private bool IsNasVorgangsart()
        {
            var vorgangsartId = nameValue.GetValue("#Vorgangsart") as int?;

            // A missing or non-int Vorgangsart gives false; otherwise the id must equal the NAS
            // enum value.
            return vorgangsartId.HasValue && (int)Contracts.Vorgangsart.NAS == vorgangsartId;
        }

        private bool IsRechnungsdatenVorgangsart()
        {
            var vorgangsartId = nameValue.GetValue("#Vorgangsart") as int?;

            // Same check as for NAS, but against the Rechnungsdaten enum value.
            return vorgangsartId.HasValue && (int)Contracts.Vorgangsart.Rechnungsdaten == vorgangsartId;
        }
    }
}
