/*
 * Checks the day lines of a Trupp entry before saving: the activity type allowed for the order,
 * order locks and overlapping times. Results go into each line's RowError, and a CancelException
 * ends the save while any line has one. Orders the user accepts despite a lock are stored in
 * auftragsSperreIgnorieren, which lives as long as the verifier, so later Verify calls don't ask
 * about them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.DAL.TruppEingeben;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.DAL.Tagebuch;

namespace VELVORA.GEObüro.BL.TruppEingeben
{
    public class TruppEingebenTagezeileVerifier : IVerifier
    {
        private readonly ITagebuchParameter tagebuchParameter;
        private readonly Func<IUserCommunicator> userCommunicator;
        private readonly TruppEingebenTagezeileRepository tagezeileRepository;
        private readonly TätigkeitsartRepository tätigkeitsartRepository;
        private readonly IAuftragRepository auftragRepository;
        private List<int> auftragsSperreIgnorieren;

        public TruppEingebenViewModel ViewModel { get; set; }

        public TruppEingebenTagezeileVerifier(
            TruppEingebenTagezeileRepository tagezeileRepository,
            TätigkeitsartRepository tätigkeitsartRepository,
            IAuftragRepository auftragRepository,
            ITagebuchParameter tagebuchParameter,
            Func<IUserCommunicator> userCommunicator)
        {
            this.auftragRepository = auftragRepository;
            this.tätigkeitsartRepository = tätigkeitsartRepository;
            this.tagezeileRepository = tagezeileRepository;
            this.userCommunicator = userCommunicator;
            this.tagebuchParameter = tagebuchParameter;
            auftragsSperreIgnorieren = new List<int>();
        }

        /// <summary>
        /// Checks every line: activity type allowed for the order, order lock, overlapping times.
        /// Errors stay in the line's RowError; any error cancels the save.
        /// </summary>
        public void Verify()
        {
            foreach (var tagezeile in ViewModel.DataSourceTagezeile)
            {
                tagezeile.Row.RowError = null;
                // Order and activity checks need both ids; the overlap check runs for every line.
                if (tagezeile.AuftragId.HasValue && tagezeile.TätigkeitsartId.HasValue)
                {
                    VerifyTätigkeitsart(tagezeile);
                    VerifyIsTagebuchGesperrt(tagezeile, "Trupp eingeben", auftragsSperreIgnorieren);
                }
                // A later error text replaces an earlier one, but the row still counts as faulty.
                if (IstÜberschneidung(tagezeile))
                    tagezeile.Row.RowError = "Überschneidung der Zeitbereiche! Stunden können nicht doppelt gespeichert werden!";
            }

            if (ViewModel.DataSourceTagezeile.Any(tagezeile => tagezeile.Row.HasErrors))
                throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
        }

        private void VerifyTätigkeitsart(ITagezeileNodeItem tagezeile)
        {
            // Only added lines, or modified lines whose #Auftrag or #Tätigkeitsart changed, are
            // checked, so stored lines left unchanged skip the repository query.
            if (IsAuftragOrTätigkeitsartChanged(tagezeile.Row))
            {
                if (!auftragRepository.IsTätigkeitsartErlaubt(tagezeile.AuftragId.Value, tagezeile.TätigkeitsartId.Value))
                    tagezeile.Row.RowError = "Die Tätigkeitsart ist für den Auftrag nicht freigegeben.";
            }
        }

        private bool IsAuftragOrTätigkeitsartChanged(System.Data.DataRow row)
        {
            return row.RowState == System.Data.DataRowState.Added || (row.RowState == System.Data.DataRowState.Modified && (IsChanged(row, "#Auftrag") || IsChanged(row, "#Tätigkeitsart")));
        }

        private bool IsChanged(System.Data.DataRow row, string v)
        {
            var origAuftragsArt = row[v, System.Data.DataRowVersion.Original];
            var currAuftragsArt = row[v, System.Data.DataRowVersion.Current];
            // Original and current values are compared with Equals, so two DBNull values count as
            // unchanged.
            return origAuftragsArt == null ? currAuftragsArt != null : !origAuftragsArt.Equals(currAuftragsArt);
        }

        private bool VerifyIsTagebuchGesperrt(ITagezeileNodeItem tagezeile, string errorMessageTitle, List<int> erlaubteGesperrteAufträge)
        {
            // ohne_Warnung never locks, mit_Warnung asks the user per order, and any other value
            // reports an error and locks. Activities the repository marks to ignore the lock,
            // unchanged lines and orders without a number are never locked.
            if (tagebuchParameter.TageEingabeSperren == TAGEEINGABESPERREN.ohne_Warnung)
                return false;
            if (tätigkeitsartRepository.SperreIgnorrieren(tagezeile.TätigkeitsartId.Value))
                return false;
            if (tagezeile.IsNew() == false && tagezeile.IsModified() == false)
                return false; // Vorhandene Einträge können nicht geändert werden
            var datum = tagezeile.Datum.Value.Date;
            var auftragsNr = auftragRepository.GetAuftragsNummer(datum, tagezeile.AuftragId.Value);
            if (auftragsNr == null)
                return false; // Interne Aufträge können nicht gesperrt sein
            bool error = false;
            if (tagebuchParameter.TageEingabeSperren == TAGEEINGABESPERREN.mit_Warnung)
            {
                // Example: two lines for order 42. Confirming on the first line adds 42 to the
                // list, so the second is neither asked about nor marked. Declining adds nothing,
                // so the question comes again for the second line and both get "Auftrag gesperrt".
                if (!erlaubteGesperrteAufträge.Contains(tagezeile.AuftragId.Value) && userCommunicator.Invoke().Question(errorMessageTitle, $"Auftrag {auftragsNr} gesperrt, ignorieren?", true))
                    erlaubteGesperrteAufträge.Add(tagezeile.AuftragId.Value);
                error = !erlaubteGesperrteAufträge.Contains(tagezeile.AuftragId.Value);
            }
            else
            {
                userCommunicator.Invoke().Error(errorMessageTitle, $"Auftrag {auftragsNr} gesperrt");
                error = true;
            }
            if (error)
                tagezeile.Row.RowError = "Auftrag gesperrt";
            return error;
        }

        private bool IstÜberschneidung(ITagezeileNodeItem tagezeile)
        {
            // Runs only when day lines carry times. Ranges are half-open: 08:00–10:00 and
            // 10:00–12:00 don't overlap, but 09:00–11:00 against 08:00–10:00 does, because its
            // start lies in [08:00, 10:00).
            if (tagebuchParameter.TagezeileUhrzeit)
                foreach (var zeile in ViewModel.DataSourceTagezeile)
                {
                    if (zeile != tagezeile && 
                        ((tagezeile.Start >= zeile.Start && tagezeile.Start < zeile.Bis) ||
                        (tagezeile.Bis > zeile.Start && tagezeile.Bis <= zeile.Bis)))
                        return true;
                }
            return false;
        }
    }
}
