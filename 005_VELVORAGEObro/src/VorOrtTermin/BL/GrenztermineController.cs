/*
 * Coordinates the list of Vor-Ort-Termine. Each load shows a wait dialog and auto-closes Vorgänge
 * through the repository, and each save writes ÖbVIs and new Grenztermine through the same
 * repository. For one Termin it opens the Ladungen view with the addresses and remarks of the
 * chosen detail rows. It closes Vorgänge after asking the user and reports the count afterwards.
 * It also passes list filter values into the shared query object, and it hands verification and
 * report generation to the base controller through the Verifier and ReportGenerator properties.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.VorOrtTermin.Contracts;
using VELVORA.GEObüro.VorOrtTermin.DAL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.VorOrtTermin.BL
{
    public class GrenztermineController : ItemController<VELVORA.GEObüro.DAL.GrenztermineItem, IGrenztermineItem, int>
    {
        #region Properties
        /// <summary>
        /// Unwraps the inherited repository to its concrete GrenztermineRepository; both casts
        /// throw InvalidCastException if the controller was built with another repository type.
        /// </summary>
        public GrenztermineRepository GrenztermineRepository { get { return (GrenztermineRepository)((ItemRepository<IGrenztermineItem>)Repository).Repository; } }
        private readonly Func<LadungenView> ladungenFactory;
        private readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly IWaitController waitController;
        private readonly GrenztermineQuery query;
        #endregion Properties

        #region Construction
        public GrenztermineController(ItemRepository<IGrenztermineItem> repository, GrenztermineQuery query, Func<LadungenView> ladungenFactory, Lazy<IUserCommunicator> userCommunicator, Lazy<IReportGenerator> reportGenerator, GrenztermineVerifier verifier, IWaitController waitController) 
            : base(repository)
        {
            this.query = query;
            this.userCommunicator = userCommunicator;
            this.waitController = waitController;
            this.ladungenFactory = ladungenFactory;

            ReportGenerator = reportGenerator;
            Verifier = verifier;

            // Auto-closing runs inside the Loading handler, so it happens before each load and its
            // results are part of the loaded data; the wait dialog opened here is closed by the
            // Loaded handler.
            Loading += (_, __) => {
                this.waitController.Show("Vor-Ort-Termine", "Vor-Ort-Termine laden");
                GrenztermineRepository.AutoCloseVorgänge();
            };
            Loaded += (_, __) => this.waitController.Hide();

            callSavingInTransaction = false;
            // The Saving handler writes ÖbVIs first and new Grenztermine second, keeping that
            // order on every save.
            Saving += (_, __) => {
                GrenztermineRepository.SaveÖbVIs();
                GrenztermineRepository.SaveNeueGrenztermine();
            };
        }
        #endregion Construction

        public int[] GetVorgangsIds()
        {
            // Yields the IDs of all loaded items in list order, as the int array that
            // GrenztermineDetailsController.Load takes.
            return Items.Select(item => item.ID).ToArray();
        }

        public void SetDefaultVorgangsart(int vorgangsartId)
        {
            GrenztermineRepository.SetDefaultVorgangsart(vorgangsartId);
        }

        public void Schriftverkehr(IGrenztermineItem item, List<IGrenztermineDetailsItem> selectedRows, object form)
        {
            // The finally block hides the wait dialog even when building the Ladung or opening the
            // view throws.
            try
            {
                waitController.Show("Schriftverkehr zum Vor-Ort-Termin", "Öffnen");
                List<int> adressen = new List<int>();
                List<string> bemerkungen = new List<string>();

                foreach (IGrenztermineDetailsItem row in selectedRows)
                {
                    AddRowToAdressenAndBemerkungen(adressen, bemerkungen, row);
                }

                Ladung ladung = CreateLadung(item);
                int[] adressenIds = adressen.ToArray();
                string[] bemerkungenList = bemerkungen.ToArray();

                // Each call asks the factory for a view, then passes the Ladung with the address
                // IDs and remarks as two arrays that match by index.
                LadungenView ladungenView = ladungenFactory();
                ladungenView.Show(ladung, adressenIds, bemerkungenList, form);
            }
            finally
            {
                waitController.Hide();
            }
        }

        private Ladung CreateLadung(IGrenztermineItem item)
        {
            // Fills gaps with defaults: no Vorgangsart becomes -1 and no Datum becomes the current
            // time with a null time string; AuftragId has no default, so .Value throws
            // InvalidOperationException when it is null.
            return new Ladung(
                item.ID,
                item.VorgangsartId ?? -1,
                item.AuftragId.Value,
                item.Datum ?? DateTime.Now,
                item.Datum?.ToShortTimeString(),
                item.Ort);
        }

        private void AddRowToAdressenAndBemerkungen(List<int> adressen, List<string> bemerkungen, IGrenztermineDetailsItem row)
        {
            // Rows without an address are skipped entirely and a missing remark becomes an empty
            // string, so both lists grow together; two rows with addresses 7 and 9, the second
            // without a remark, give [7, 9] and [its remark, ""].
            if (row.AdresseId != null)
            {
                int adresseRowForLadung = row.AdresseId.Value;
                adressen.Add(adresseRowForLadung);

                string bemerkungRowForLadung = row.Bemerkung ?? string.Empty;
                bemerkungen.Add(bemerkungRowForLadung);
            }
        }

        public void SchließeVorgänge(object[] rows)
        {
            // Null or empty input returns before the user is asked anything.
            if (rows == null) { return; }
            if (rows.Length == 0) { return; }

            var anzahlVorgängeZuSchließen = rows.Length;
            if (!AskIfVorgangShouldBeClosed(anzahlVorgängeZuSchließen)) { return; }

            // The message shows the count the repository reports, which need not equal the number
            // of rows the user confirmed.
            int anzahlGeschlossenerVorgänge = GrenztermineRepository.ProcessSchließeVorgänge(rows);
            ShowClosedMessage(anzahlGeschlossenerVorgänge);
        }

        private bool AskIfVorgangShouldBeClosed(int anzahl)
        {
            // Picks singular or plural text: 1 gives "1 Vor-Ort Termin schließen?", 3 gives "3
            // Vor-Ort Termine schließen?".
            var question = anzahl == 1 ? "1 Vor-Ort Termin schließen?" : $"{anzahl} Vor-Ort Termine schließen?";
            // Comparing with true means any answer other than an explicit yes stops the close.
            return userCommunicator.Value.QuestionCancel("Vor-Ort Termine schließen", question) == true;
        }

        private string ShowClosedMessage(int anzahl)
        {
            var message = anzahl == 1 ? "1 Vor-Ort Termin wurde geschlossen" : $"{anzahl} Vor-Ort Termine wurden geschlossen";
            userCommunicator.Value.Info("Vor-Ort Termine geschlossen", message);
            return message;
        }

        #region Query
        internal void SetQueryParameters(int? vorgangsId, bool nurAktuelleTermine, DateTime? von, DateTime? bis)
        {
            query.VorgangsId = vorgangsId;
            // The flag is inverted: nurAktuelleTermine true switches the date filter off, false
            // switches it on; Von and Bis are stored either way.
            query.DatumFilterAktiv = !nurAktuelleTermine;
            query.Von = von;
            query.Bis = bis;
        }
        #endregion Query
    }
}
