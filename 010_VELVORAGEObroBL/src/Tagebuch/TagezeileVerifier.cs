/*
 * Validates the lines of a diary view model before saving and cancels the save if any line is left
 * with an error. Verify walks every item in ViewModel, which must be set first, and calls three
 * checks: whether the activity type is allowed for the order, whether the order is locked, and
 * whether the line's times overlap another line. The first two run only on lines that have both an
 * order and an activity type. Each check reports by writing the row's RowError, and a later check
 * replaces an earlier message. The list of locked orders the user chose to ignore lives as long as
 * the instance, so a confirmed order is not asked about again in later Verify calls.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using VELVORA.Core.Exceptions;
using System.Collections.Generic;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.BL.Tagebuch.ViewModels;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.DAL.Tagezeile.Models;
using Autofac;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.Data.Models;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.BL.Tagebuch;
using VELVORA.GEObüro.DAL.Auftrag;
using VELVORA.GEObüro.DAL.Tagezeile;
using VELVORA.GEObüro.DAL.Tagezeile.Models;
using VELVORA.Ressource;
using VELVORA.GEObüro.BL.Tagezeile;

namespace VELVORA.GEObüro.BL.Tagebuch
{
    public class TagezeileVerifier : IVerifier
    {
        private readonly ITagebuchParameter tagebuchParameter;
        /// <summary>
        /// The delegate is invoked at each use, so every question or error dialog asks it for a
        /// communicator afresh.
        /// </summary>
        private readonly Func<IUserCommunicator> userCommunicator;
        private readonly TagebuchTagezeileRepository tagezeileRepository;
        private readonly TätigkeitsartRepository tätigkeitsartRepository;
        private readonly IAuftragRepository auftragRepository;
        /// <summary>
        /// Holds order ids whose lock the user agreed to ignore in the "mit_Warnung" mode. It is
        /// only ever added to.
        /// </summary>
        private List<int> auftragsSperreIgnorieren;

        /// <summary>
        /// Supplies the lines that Verify checks and that IstÜberschneidung compares against each
        /// other.
        /// </summary>
        public GBTagebuchViewModel ViewModel { get; set; }

        public TagezeileVerifier(TagebuchTagezeileRepository tagezeileRepository, TätigkeitsartRepository tätigkeitsartRepository,
            IAuftragRepository auftragRepository, ITagebuchParameter tagebuchParameter, Func<IUserCommunicator> userCommunicator)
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
            foreach (var tagezeile in ViewModel.Items)
            {
                // Clears last run's message, so that HasErrors below reflects only the errors
                // found now.
                tagezeile.Row.RowError = null;
                if (tagezeile.AuftragId.HasValue && tagezeile.TätigkeitsartId.HasValue)
                {
                    VerifyTätigkeitsart(tagezeile);
                    VerifyIsTagebuchGesperrt(tagezeile, "Tagebuch", auftragsSperreIgnorieren);
                }
                if (IstÜberschneidung(tagezeile))
                {
                    tagezeile.Row.RowError = "Überschneidung der Zeitbereiche! Stunden können nicht doppelt gespeichert werden!";
                }
            }

            // DataRow.HasErrors is also true when a column error is set on the row, so such errors
            // cancel the save as well.
            if (ViewModel.Items.Any(tagezeile => tagezeile.Row.HasErrors))
                throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
        }

        private bool ConfirmMessage(string str)
        {
            return userCommunicator().Question("Tagebuch", str, true);
        }

        private void VerifyTätigkeitsart(ITagezeileNodeItem tagezeile)
        {
            if (IsAuftragOrTätigkeitsartChanged(tagezeile.Row))
            {
                // The casts rely on Verify having checked that both ids have values.
                if (!auftragRepository.IsTätigkeitsartErlaubt((int)tagezeile.AuftragId, (int)tagezeile.TätigkeitsartId))
                {
                    tagezeile.Row.RowError = "Die Tätigkeitsart ist für den Auftrag nicht freigegeben.";
                }
            }
        }

        private bool IsAuftragOrTätigkeitsartChanged(DataRow row)
        {
            // Added rows are always checked and Unchanged rows never are. The RowState tests run
            // first, so IsChanged, which reads the Original version, is only reached for Modified
            // rows, which have one.
            return row.RowState == DataRowState.Added || (row.RowState == DataRowState.Modified && (IsChanged(row, "#Auftrag") || IsChanged(row, "#Tätigkeitsart")));
        }

        private bool IsChanged(DataRow row, string v)
        {
            var original = row[v, DataRowVersion.Original];
            var current = row[v, DataRowVersion.Current];
            // Values are compared with Equals on the boxed objects. For example, an original 17
            // and a current 17 count as unchanged, and an original 17 and a current 18 count as
            // changed.
            return (original == null && current != null) || (original != null && !original.Equals(current));
        }

        /// <summary>
        /// Sperre im Auftrag
        /// </summary>
        private bool VerifyIsTagebuchGesperrt(ITagezeileNodeItem tagezeile, string errorMessageTitle, List<int> erlaubteGesperrteAufträge)
        {

            // Sperre überhaupt ignorieren
            if (tagebuchParameter.TageEingabeSperren == TAGEEINGABESPERREN.ohne_Warnung) { return false; }

            // Sperre für die übergebene Tätigkeitsart ignorieren
            if (tätigkeitsartRepository.SperreIgnorrieren(tagezeile.TätigkeitsartId.Value)) { return false; }

            // IsNew oder IsModified abfragen
            if (!tagezeile.IsNew() && !tagezeile.IsModified()) { return false; }

            // Only the date part is used, so a line at 14:30 and a line at 08:00 on the same day
            // look up the same order number.
            var datum = tagezeile.Datum.Value.Date;
            var auftragsnummer = auftragRepository.GetAuftragsNummer(datum, tagezeile.AuftragId.Value);

            // Falls Auftrag noch nicht für den aktuellen Tag vorhanden, kein Konflikt
            if (auftragsnummer == null) { return false; }

            // A value of true means the line stays blocked by the lock and gets the "Auftrag
            // gesperrt" error.
            bool sperreBestätigt = false;

            // Jeden auftrag nur einmal abfragen.
            if (tagebuchParameter.TageEingabeSperren == TAGEEINGABESPERREN.mit_Warnung)
            {
                // Only a "yes" answer is remembered. After a "no", the user is asked again for
                // every further line of that order.
                if (!erlaubteGesperrteAufträge.Contains(tagezeile.AuftragId.Value))
                {
                    if (userCommunicator().Question(errorMessageTitle, "Auftrag " + auftragsnummer + " gesperrt, ignorieren?", true))
                    {
                        erlaubteGesperrteAufträge.Add(tagezeile.AuftragId.Value);
                    }
                }

                // For example, if the user declines for order 17, the list still lacks 17, so the
                // result is true and the row is marked.
                sperreBestätigt = !erlaubteGesperrteAufträge.Contains(tagezeile.AuftragId.Value);
            }
            else
            {
                // Any mode other than ohne_Warnung and mit_Warnung blocks without asking.
                userCommunicator().Error(errorMessageTitle, string.Format("Auftrag {0} gesperrt", auftragsnummer));
                // In this mode an error dialog is shown for each affected line, so three changed
                // lines of one locked order give three messages.
                sperreBestätigt = true;
            }

            if (sperreBestätigt)
            {
                // This replaces any activity-type message written earlier for the same row.
                tagezeile.Row.RowError = "Auftrag gesperrt";
            }
            return sperreBestätigt;
        }



        /// <summary>
        /// Applies only when the parameter TagezeileUhrzeit is set, and compares the line with
        /// every other item by reference. Periods are treated as start-inclusive and end-exclusive.
        /// For example, 8–10 and 10–12 do not overlap, while 8–10 and 9–11 do, and identical
        /// periods also count. Because Verify checks every line, both lines of an overlapping pair
        /// get the overlap message.
        /// </summary>
        private bool IstÜberschneidung(ITagezeileNodeItem tagezeile)
        {

            if (tagebuchParameter.TagezeileUhrzeit)
            {
                foreach (var andere in ViewModel.Items)
                {
                    if (andere != tagezeile)
                    {
                        // The three conditions are the start falling inside the other period, the
                        // end falling inside it, or the line enclosing the other period
                        // completely.
                        if ((tagezeile.Start >= andere.Start && tagezeile.Start < andere.Bis)
                            || (tagezeile.Bis > andere.Start && tagezeile.Bis <= andere.Bis)
                            || (tagezeile.Start < andere.Start && tagezeile.Bis > andere.Bis))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
