/*
 * Builds a command that copies the document of the first selected grid row into a print job and
 * records that copy as a new Vorgang. CreateCommand wires Copy as the action. Its enable predicate
 * checks canExecute, the auftrag, adresse and dokument column mappings, the #Dokument selection
 * and IsAllowed. Copy reads the row's ids and asks dokumentenManagement for a print-job copy. It
 * then registers that copy with druckManager, creates and saves a Vorgang pointing at it and
 * finally opens it. If the copy fails, the chain stops before anything is registered.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.Auftrag;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Dokumente.Forms.Behaviors;
using VELVORA.Ressource;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Input;

namespace VELVORA.GEObüro.Dokumente.Forms.Behaviors {
    public class DokumentInDrucklisteKopieren {
        #region Text & Icon

        public static string Text => "In Druckliste kopieren";

        public static Bitmap Icon => Icons16.Document_Add_16x16;

        #endregion

        #region Variables

        readonly IDokumentenManagement dokumentenManagement;
        readonly IDruckManager druckManager;
        readonly IServiceCreator<IVorgang> vorgangCreator;
        readonly AuftragKorrespondenz auftragKorrespondenz;
        /// <summary>
        /// Maps the command parameter to its selectable rows; the enable predicate and Copy both
        /// read the selection through it, so they look at the same rows.
        /// </summary>
        readonly Func<object, ISelectableRows> selection;
        readonly Func<bool> canExecute;
        /// <summary>
        /// Decides per row whether the record is archived; an archived row disables the command
        /// through IsAllowed.
        /// </summary>
        readonly Func<object, bool> isArchiviert;

        #endregion

        #region Constructors

        public DokumentInDrucklisteKopieren(Func<object, ISelectableRows> selection, Func<bool> canExecute, IDokumentenManagement dokumentenManagement, IDruckManager druckManager, IServiceCreator<IVorgang> vorgangCreator, AuftragKorrespondenz auftragKorrespondenz, Func<object, bool> isArchiviert) {
            this.isArchiviert = isArchiviert;
            this.canExecute = canExecute;
            this.selection = selection;
            this.auftragKorrespondenz = auftragKorrespondenz;
            this.vorgangCreator = vorgangCreator;
            this.druckManager = druckManager;
            this.dokumentenManagement = dokumentenManagement;
        }

        /// <summary>
        /// Allowed only for non-archived rows whose Vorgangsart id lies outside 2 to 5. The id is
        /// nullable, and lifted comparisons with null are false, so a missing id disables the
        /// command too: 1 or 6 pass, 3 or null fail.
        /// </summary>
        private bool IsAvailable(bool archiviert, int? vorgangsartId) {
            return !archiviert && (vorgangsartId < 2 || vorgangsartId > 5);
        }

        #endregion

        #region Methods

        public static ICommand CreateCommand(Func<object, ISelectableRows> selection, Func<bool> canExecute, IDokumentenManagement dokumentenManagement, IDruckManager druckManager, IServiceCreator<IVorgang> vorgangCreator, AuftragKorrespondenz auftragKorrespondenz, Func<object, bool> isArchiviert) {
            var command = new DokumentInDrucklisteKopieren(selection, canExecute, dokumentenManagement, druckManager, vorgangCreator, auftragKorrespondenz, isArchiviert);

            // The && operators short-circuit, so CurrentRow, which indexes the first selected row,
            // is evaluated only after the column and selection checks have passed. The same
            // command instance is captured by both delegates.
            return new DefaultCommand(o => command.Copy(o), o => canExecute.Invoke() &&
                                                                 ExistDokumentForeignKeyColumns(o) &&
                                                                 RowSelection.ExistValues(o, selection, "#Dokument", 1) &&
                                                                 command.IsAllowed(command.CurrentRow(o)));
        }

        /// <summary>
        /// Succeeds only when DataSourceManager resolves a column name for all three keys on the
        /// given data source, since Copy reads those columns later.
        /// </summary>
        private static bool ExistDokumentForeignKeyColumns(object dataTable) {
            return DataSourceManager.GetColumnNameFor("auftrag", dataTable) != null &&
                     DataSourceManager.GetColumnNameFor("adresse", dataTable) != null &&
                     DataSourceManager.GetColumnNameFor("dokument", dataTable) != null;
        }

        private bool IsAllowed(object row) {
            var vorgangsartId = GetVorgangsartId(row);
            return IsAvailable(isArchiviert(row), vorgangsartId);
        }

        private int? GetVorgangsartId(object row) {
            return DataSourceManager.GetValue(row, "#Vorgangsart");
        }

        private object CurrentRow(object dataTable) {
            var rows = selection(dataTable).GetSelectedRows();
            // es wird nur die erste Row genommen, die aktuellen Dokumente müssen
            // dann einzeln kopiert werden.
            return rows[0];
        }

        private void Copy(object dataSource) {
            // es wird nur die erste Row genommen, die aktuellen Dokumente müssen
            // dann einzeln kopiert werden.
            var rows = selection(dataSource).GetSelectedRows();
            var row = rows[0];
            // The document id is unwrapped with .Value, while Auftrag, Adresse, superior Vorgang
            // and Korrespondenznr stay nullable and are passed on as they are.
            var docId = DataSourceManager.GetValue(row, "#Dokument").Value;
            var auftragId = DataSourceManager.GetValue(row, "#Auftrag");
            var adressId = DataSourceManager.GetValue(row, "#Adresse");
            var vorgangÜbergeordnetId = DataSourceManager.GetValue(row, "#Vorgang#übergeordnet");
            long? korrespondenznr = DataSourceManager.GetValue<long?>(row, "Korrespondenznr");
            // The Vorgangsart id is unwrapped here as well and then handed to the nullable
            // parameter of the overload.
            var vorgangsartId = DataSourceManager.GetValue(row, "#Vorgangsart").Value;
            Copy(docId, auftragId, adressId, vorgangsartId, vorgangÜbergeordnetId, korrespondenznr);
        }

        private void Copy(int docId, int? auftragId, int? adressId, int? vorgangsartId, int? vorgangÜbergeordnetId, long? korrespondenznr) {
            // CopyToPrintJob yields the id of the new print-job document, or null when copying
            // failed; every later step works on this new id, not on docId.
            int? printJobDocId = dokumentenManagement.CopyToPrintJob(docId);
            if(printJobDocId == null) {
                // On failure the user sees an error, and nothing is added to the print list or
                // recorded as a Vorgang.
                CoreFactory.CreateUserCommunicator(null).Error("Dokument", "Das Dokument konnte nicht kopiert werden.");
                return;
            }
            // The print job is registered before the Vorgang is created, and the copy is opened
            // only after both steps are done.
            druckManager.AddDruckAuftrag(printJobDocId, null, auftragId, adressId, "Z", false);
            CreateVorgangFor(printJobDocId.Value, auftragId, adressId, vorgangsartId, vorgangÜbergeordnetId, korrespondenznr);
            dokumentenManagement.OpenDokument(printJobDocId.Value, false, true);
        }

        private void CreateVorgangFor(int dokumentId, int? auftragId, int? adressId, int? vorgangsartId, int? vorgangÜbergeordnetId, long? korrespondenznr) {

            // Only ids that are present are assigned; for null ones the Vorgang keeps whatever
            // values the creator gave it.
            IVorgang vorgang = vorgangCreator.Create();
            if(auftragId != null)
                vorgang.AuftragId = auftragId.Value;
            if(vorgangsartId != null)
                vorgang.VorgangsartId = vorgangsartId.Value;
            if(adressId != null)
                vorgang.AdresseId = adressId.Value;
            if(vorgangÜbergeordnetId != null)
                vorgang.VorgangÜbergeordnet = vorgangÜbergeordnetId.Value;

            vorgang.Datum = DateTime.Now;
            vorgang.DokumentId = Convert.ToInt32(dokumentId);
            
            // A Korrespondenznr on the source row is kept in the remark, e.g. 42 gives "DA: 42".
            // The new Vorgang then gets the next number from auftragKorrespondenz for the same
            // Auftrag.
            if(korrespondenznr != null) {
                vorgang.Bemerkung = "DA: " + korrespondenznr;
                vorgang.Korrespondenznr = auftragKorrespondenz.Increase(auftragId.Value);
            }
            // Save runs last, after all fields, including the link to the copied document, are
            // set.
            vorgang.Save();

        }

        #endregion
    }
}
