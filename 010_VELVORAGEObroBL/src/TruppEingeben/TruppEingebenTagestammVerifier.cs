/*
 * Checks the employee rows of a Trupp entry before saving and ends with a CancelException while
 * any row keeps a RowError. All data comes from ViewModel, which has to be set before Verify runs.
 * Travel and allowance data are cleared unless the day lines contain an outside-service activity,
 * as decided by TätigkeitsartRepository. Rows that keep such data are checked for a complete
 * departure and return. The evaluated and 0 € checks run only for rows that have neither.
 */
using System;
using System.Linq;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Data;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.DAL.TruppEingeben;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.DAL.Tagebuch;

namespace VELVORA.GEObüro.BL.TruppEingeben
{
    public class TruppEingebenTagestammVerifier : IVerifier
    {
        private readonly ITagebuchParameter tagebuchParameter;
        private readonly TätigkeitsartRepository tätigkeitsartRepository;
        private readonly TruppEingebenTagestammRepository tagestammRepository;
        private readonly Lazy<IUserCommunicator> userCommunicator;

        public TruppEingebenViewModel ViewModel { get; set; }

        public TruppEingebenTagestammVerifier(ITagebuchParameter tagebuchParameter, TätigkeitsartRepository tätigkeitsartRepository, TruppEingebenTagestammRepository tagestammRepository, Lazy<IUserCommunicator> userCommunicator)
        {
            this.tätigkeitsartRepository = tätigkeitsartRepository;
            this.tagestammRepository = tagestammRepository;
            this.userCommunicator = userCommunicator;
            this.tagebuchParameter = tagebuchParameter;
        }

        private bool ExistAußenstunden()
        {
            // Only activity ids above 5 are sent to the repository; with none the answer is false
            // without a query. This runs again for each row that has travel or allowance data.
            var ids = ViewModel.DataSourceTagezeile.Where(item => item.TätigkeitsartId != null && item.TätigkeitsartId.Value > 5).Select(item => item.TätigkeitsartId.Value).ToArray();
            return ids.Length != 0 && tätigkeitsartRepository.ExistAußen(ids);
        }

        /// <summary>
        /// abfrage starts as null, so the question about members installed at 0 € is asked once;
        /// if it is declined, each such member gets a row error.
        /// </summary>
        public void Verify()
        {
            bool? abfrage = null;
            if (ViewModel.DataSourceTagestamm.Count == 0)
                throw new CancelException("Es wurden keine Mitarbeiter eingegeben.");
            if (ViewModel.Datum == null)
                throw new CancelException("Bitte geben Sie ein Datum an.");
            foreach (var tagestamm in ViewModel.DataSourceTagestamm)
            {
                // Clearing first drops errors left by an earlier Verify run, so only this run's
                // findings block the save.
                tagestamm.Row.RowError = null;
                // The cleared row still gets a RowError, so the table has errors and Verify ends
                // with the CancelException below.
                if ((tagestamm.Abfahrt != null || tagestamm.SteuerFrei != null || tagestamm.SteuerPflichtig != null) && !ExistAußenstunden())
                {
                    tagestamm.Abfahrt = null;
                    tagestamm.Rückkehr = null;
                    tagestamm.SteuerFrei = null;
                    tagestamm.SteuerPflichtig = null;
                    tagestamm.Row.RowError = "Keine Außendienststunden eingetragen.\nAbfahrt, Rückkehr und Tagegelder werden ignoriert!";
                    continue;
                }

                // DatumBis is the reference date for the evaluated check when a range is given,
                // otherwise Datum.
                if (tagestamm.Abfahrt != null)
                {
                    if (tagestamm.Rückkehr == null)
                        tagestamm.Row.RowError = "Zur Abfahrt fehlt die Rückkehr";
                }
                else if (tagestamm.Rückkehr != null)
                    tagestamm.Row.RowError = "Zur Rückkehr fehlt die Abfahrt";
                else if(IsMitarbeiterAusgewertet(tagestamm, ViewModel.DatumBis ?? ViewModel.Datum.Value))
                    tagestamm.Row.RowError = "Mitarbeiter ist bereits ausgewertet";
                else if (!ExistEingabeErrors() && IsMitarbeiterFalschInstalliert(tagestamm))
                {
                    // Example: rows 2 and 4 are installed at 0 €; declining the single question
                    // marks both rows.
                    if (abfrage == null)
                        abfrage = AskSaveMitarbeiterFalschInstalliert();
                    if (abfrage == false)
                        tagestamm.Row.RowError = "Mitarbeiter mit 0 € installiert";
                }
            }
            if (ExistEingabeErrors())
                throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
        }

        private bool ExistEingabeErrors()
        {
            // Reads HasErrors of the DataTable behind the rows, so errors in any row count,
            // including rows marked earlier in the same loop. With no rows it returns false.
            // Example: row 1 is already evaluated, so row 2 at 0 € gets neither the question nor
            // an error.
            return ViewModel.DataSourceTagestamm.FirstOrDefault()?.Row.Table.HasErrors ?? false;
        }

        private bool AskSaveMitarbeiterFalschInstalliert()
        {
            return userCommunicator.Value.Question(
                title: "Trupp eingeben",
                message: "Es wurden Mitarbeiter mit 0 € installiert.\nMöchten Sie trotzdem speichern?");
        }

        private bool IsMitarbeiterAusgewertet(ITruppEingebenTagestammNodeItem tagestamm, DateTime datum)
        {
            return tagestammRepository.IsMitarbeiterAusgewertet(tagestamm, datum);
        }

        private bool IsMitarbeiterFalschInstalliert(ITruppEingebenTagestammNodeItem tagestamm)
        {
            return tagestammRepository.IsMitarbeiterFalschInstalliert(tagestamm);
        }
    }
}
