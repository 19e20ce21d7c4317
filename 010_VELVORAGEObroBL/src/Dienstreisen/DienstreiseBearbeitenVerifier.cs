/*
 * Checks an edited business trip held in ViewModel before it is accepted, then warns about
 * overlaps on the same date. Verify runs three stages in a fixed order: header fields, then the
 * participant table, then repository lookups for the trip's date. The first two stages stop the
 * process by throwing CancelException. The third stage only shows a warning through the user
 * communicator. ViewModel must be assigned before Verify is called. The participant stage also
 * writes its messages into each row's RowError, so the table can mark the faulty rows.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.Contracts.Dienstreisen;
using VELVORA.GEObüro.DAL.Dienstreisen;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace VELVORA.GEObüro.BL.Dienstreisen
{
    public class DienstreiseBearbeitenVerifier : IVerifier
    {
        private readonly DienstreiseBearbeitenRepository repository;
        /// <summary>
        /// Lazy, so the communicator is only resolved once a warning is actually shown; a trip with
        /// no overlaps never touches Value.
        /// </summary>
        private readonly Lazy<IUserCommunicator> userCommunicator;
        /// <summary>
        /// Every method reads this property and none checks it for null, so the caller must set it
        /// before calling Verify.
        /// </summary>
        public DienstreiseBearbeitenViewModel ViewModel { get; set; }

        public DienstreiseBearbeitenVerifier(DienstreiseBearbeitenRepository repository, Lazy<IUserCommunicator> userCommunicator)
        {
            this.userCommunicator = userCommunicator;
            this.repository = repository;
        }

        /// <summary>
        /// The order matters: the overlap lookups call Value on Datum, FahrzeugId and each
        /// MitarbeiterId. Those calls cannot fail, because the first two stages have already thrown
        /// if any of these is null.
        /// </summary>
        public void Verify()
        {
            VerifyDienstreiseDetails();
            VerifyDienstreiseTeilnehmer();
            WarnOnSameDayOccurrences();
        }

        private void VerifyDienstreiseDetails()
        {
            // The nullable values are boxed into object, so a missing value arrives as null.
            // Datum, Beginn and Version are only checked for presence, while the id fields must
            // also be zero or greater.
            ErrorOnEmpty(ViewModel.Datum, "Datum");
            ErrorOnEmptyId(ViewModel.GemarkungId, "Gemarkung");
            ErrorOnEmpty(ViewModel.Beginn, "Beginn");
            ErrorOnEmptyId(ViewModel.ReiseartId, "Reiseart");
            ErrorOnEmpty(ViewModel.Version, "Version");
            ErrorOnEmptyId(ViewModel.FahrzeugId, "Fahrzeug");

            // Ende is optional, so the time order is only checked when both ends are set.
            if (ViewModel.Beginn != null && ViewModel.Ende != null)
            {
                if (ViewModel.Beginn > ViewModel.Ende)
                    throw new CancelException("Ende darf nicht vor Beginn sein.");
            }

            // A reason is only required when the chosen vehicle is flagged as needing one;
            // otherwise BegründungId may stay empty.
            if (ViewModel.IsFahrzeugBegründungNotwendig)
            {
                if (ViewModel.BegründungId == null)
                {
                    throw new CancelException("Das Feld \"Begründung\" darf nicht leer sein, wenn das Fahrzeug eine Begründung benötigt.");
                }
            }

            // Either km value may be empty; the comparison applies only when both are present, and
            // equal values pass.
            if (ViewModel.KmUnbefestigteStraßen != null && ViewModel.KmPrivat != null)
            {
                if (ViewModel.KmUnbefestigteStraßen.Value > ViewModel.KmPrivat.Value)
                    throw new CancelException("Die \"Km unbefestigte Straßen\" dürfen nicht größer sein als \"Km privat\".");
            }
        }

        private void VerifyDienstreiseTeilnehmer()
        {
            BindingList<IDienstreiseTeilnehmerItem> dienstreiseTeilnehmer = ViewModel.DataSourceTeilnehmer;

            if (dienstreiseTeilnehmer.Count == 0)
                throw new CancelException("Dienstreisen müssen mindestens einen Teilnehmer enthalten.");

            // Only more than one driver is rejected; a trip with no driver passes.
            int anzFahrer = dienstreiseTeilnehmer.Count(teilnehmer => teilnehmer.Fahrer);
            if (anzFahrer > 1)
                throw new CancelException("Pro Dienstreise darf es nur einen Fahrer geben.");

            bool hasErrors = false;

            //reset row errors
            foreach (IDienstreiseTeilnehmerItem teilnehmer in dienstreiseTeilnehmer)
                teilnehmer.Row.RowError = null;

            //check row data
            foreach (IDienstreiseTeilnehmerItem teilnehmer in dienstreiseTeilnehmer)
            {
                // Each row collects all of its problems in one builder, so a single row can show
                // several lines of messages at once instead of only the first.
                StringBuilder rowsb = new StringBuilder();

                if (teilnehmer.MitarbeiterId == null)
                    rowsb.AppendLine("Das Feld \"Mitarbeiter\" darf nicht leer sein.");
                if (teilnehmer.BeginnOrtId == null)
                    rowsb.AppendLine("Das Feld \"Beginn (Ort)\" darf nicht leer sein.");
                if (teilnehmer.EndeOrtId == null)
                    rowsb.AppendLine("Das Feld \"Ende (Ort)\" darf nicht leer sein.");

                if (teilnehmer.Beginn != null && teilnehmer.Ende != null)
                {
                    if (teilnehmer.Beginn > teilnehmer.Ende)
                        rowsb.AppendLine("Ende darf nicht vor Beginn sein.");
                }

                // The two checks together require Auslagen and AuslagenartId to be either both set
                // or both empty; each mismatched case adds its own message.
                if (teilnehmer.Auslagen != null)
                {
                    if (teilnehmer.AuslagenartId == null)
                        rowsb.AppendLine("Das Feld \"Auslagenart\" darf nicht leer sein.");
                }
                if (teilnehmer.Auslagen == null)
                {
                    if (teilnehmer.AuslagenartId != null)
                        rowsb.AppendLine("Das Feld \"Auslagen\" darf nicht leer sein.");
                }

                if (teilnehmer.KmPrivat != null && teilnehmer.KmUnbefestigteStraßen != null)
                {
                    if (teilnehmer.KmUnbefestigteStraßen > teilnehmer.KmPrivat)
                        rowsb.AppendLine("Die Strecke \"unbefestigten Sraßen\" darf nicht die der \"Privaten\" übersteigen.");
                }

                // The count includes the row itself, so a value above 1 means a duplicate, and
                // every copy gets the message. Nullable equality treats two empty MitarbeiterId
                // values as equal, so two rows with no employee also get this message next to the
                // empty-field one.
                int anzTeilnehmer = dienstreiseTeilnehmer.Count(t => t.MitarbeiterId == teilnehmer.MitarbeiterId);
                if (anzTeilnehmer > 1)
                    rowsb.AppendLine("Mitarbeiter dürfen nur 1x pro Dienstreise enthalten sein.");

                // Errors are accumulated instead of thrown at once, so every faulty row has its
                // RowError set before the single exception below. Rows without problems get an
                // empty string.
                hasErrors |= rowsb.Length > 0;
                teilnehmer.Row.RowError = rowsb.ToString();
            }

            if (hasErrors)
                throw new CancelException("Die Tabelle \"Teilnehmer\" enthält noch Fehler.\r\nBitte überprüfen Sie Ihre Eingaben.");
        }

        private void WarnOnSameDayOccurrences()
        {
            bool hasFahrzeugAlreadyDienstreiseAmTag = HasFahrzeugAlreadyDienstreiseAmTag();
            bool hasInstrumentAlreadyDienstreiseAmTag = HasInstrumentAlreadyDienstreiseAmTag();
            // This is a deferred query, so its repository calls run again each time it is
            // enumerated. Here it is enumerated up to three times: by two Any calls and by
            // string.Join.
            var mitarbeiterNamesAlreadyDienstreiseAmTag = GetMitarbeiterNamesAlreadyDienstreiseAmTag();

            string warningMessage = GetSameDayOccurencesWarningMessage(
                hasFahrzeugAlreadyDienstreiseAmTag,
                hasInstrumentAlreadyDienstreiseAmTag,
                mitarbeiterNamesAlreadyDienstreiseAmTag);

            WarnOnSameDayOccurences(warningMessage);
        }

        private void WarnOnSameDayOccurences(string warningMessage)
        {
            // A null message means there is no overlap, and then no dialog is shown.
            if (string.IsNullOrEmpty(warningMessage))
                return;

            userCommunicator.Value.Warning("Dienstreise Überschneidung", warningMessage);
        }

        private string GetSameDayOccurencesWarningMessage(
            bool hasFahrzeugAlreadyDienstreiseAmTag,
            bool hasInstrumentAlreadyDienstreiseAmTag,
            System.Collections.Generic.IEnumerable<string> mitarbeiterNamesAlreadyDienstreiseAmTag)
        {
            // Returns null when nothing overlaps, which the caller reads as "no warning".
            if (!hasFahrzeugAlreadyDienstreiseAmTag && !mitarbeiterNamesAlreadyDienstreiseAmTag.Any() && !hasInstrumentAlreadyDienstreiseAmTag)
                return null;

            var fahrzeugWarning = GetFahrzeugOccurenceWarning(hasFahrzeugAlreadyDienstreiseAmTag);
            var mitarbeiterWarning = GetMitarbeiterOccurenceWarning(mitarbeiterNamesAlreadyDienstreiseAmTag);
            var instrumentWarning = GetInstrumentOccurenceWarning(hasInstrumentAlreadyDienstreiseAmTag);

            return GetSameDayOccurenceWarning(fahrzeugWarning, instrumentWarning, mitarbeiterWarning);
        }

        private string GetSameDayOccurenceWarning(string fahrzeugWarning, string instrumentWarning, string mitarbeiterWarning)
        {
            // Datum was checked by the detail stage, so Value is set here. Sections that do not
            // apply are empty strings, so only the overlapping vehicle, instrument or participants
            // appear under the date line.
            return "Am " + ViewModel.Datum.Value.ToShortDateString()
                         + " ist bereits eine Dienstreise vorhanden für:\r\n"
                         + fahrzeugWarning
                         + instrumentWarning
                         + mitarbeiterWarning;
        }
        private string GetFahrzeugOccurenceWarning(bool hasFahrzeugAlreadyDienstreiseAmTag)
        {
            if (!hasFahrzeugAlreadyDienstreiseAmTag)
                return string.Empty;

            var fahrzeugName = GetFahrzeugName();
            return GetFahrzeugOccurenceWarning(fahrzeugName);
        }

        private string GetInstrumentOccurenceWarning(bool hasInstrumentAlreadyDienstreiseAmTag)
        {
            if (!hasInstrumentAlreadyDienstreiseAmTag)
                return string.Empty;

            var instrumentName = GetInstrumentName();
            return GetInstrumentOccurenceWarning(instrumentName);
        }

        /// <summary>
        /// Joining a one-element array yields just the name, giving a single bullet in the same
        /// layout as the participant list.
        /// </summary>
        private static string GetFahrzeugOccurenceWarning(string fahrzeugName) =>
            "\n" +
            "Fahrzeug:\n" +
            "\t• " + string.Join("\n\t• ", new[] { fahrzeugName }) + "\n";

        private static string GetInstrumentOccurenceWarning(string instrumentName) =>
            "\n" +
            "Instrument:\n" +
            "\t• " + string.Join("\n\t• ", new[] { instrumentName }) + "\n";

        private static string GetMitarbeiterOccurenceWarning(System.Collections.Generic.IEnumerable<string> mitarbeiterNamesAlreadyDienstreiseAmTag)
        {
            if (!mitarbeiterNamesAlreadyDienstreiseAmTag.Any())
                return string.Empty;

            // Unlike the vehicle and instrument sections, this one has no trailing newline; it is
            // always placed last in the combined message.
            return "\nTeilnehmer:\n\t• " + string.Join("\n\t• ", mitarbeiterNamesAlreadyDienstreiseAmTag);
        }

        private System.Collections.Generic.IEnumerable<string> GetMitarbeiterNamesAlreadyDienstreiseAmTag()
        {
            // This yields the name of each participant whose employee already has a trip on this
            // date. The check for duplicate employees has already passed, so each name appears
            // once.
            return ViewModel.DataSourceTeilnehmer
                .Cast<IDienstreiseTeilnehmerItem>()
                .Where(teilnehmer => HasMitarbeiterAlreadyDienstreisenAmTag(teilnehmer.MitarbeiterId.Value))
                .Select(teilnehmer => GetMitarbeiterName(teilnehmer.MitarbeiterId.Value));
        }

        /// <summary>
        /// FahrzeugId and Datum were validated before, so both Value calls are safe. CurrentId is
        /// passed along with the date.
        /// </summary>
        private bool HasFahrzeugAlreadyDienstreiseAmTag() =>
            repository.HasFahrzeugDienstreisenAmTag(ViewModel.FahrzeugId.Value, ViewModel.Datum.Value, ViewModel.CurrentId);

        private bool HasInstrumentAlreadyDienstreiseAmTag()
        {
            // The instrument is optional; without one there is nothing to look up, so it counts as
            // no overlap.
            if (ViewModel.InstrumentId == null)
                return false;

            return repository.HasInstrumentDienstreisenAmTag(ViewModel.InstrumentId.Value, ViewModel.Datum.Value, ViewModel.CurrentId);
        }

        private bool HasMitarbeiterAlreadyDienstreisenAmTag(int mitarbeiterId) =>
            repository.HasMitarbeiterDienstreisenAmTag(mitarbeiterId, ViewModel.Datum.Value, ViewModel.CurrentId);

        private string GetMitarbeiterName(int mitarbeiterId) =>
            repository.GetMitarbeiterName(mitarbeiterId);

        private string GetFahrzeugName() =>
            repository.GetFahrzeugName(ViewModel.FahrzeugId.Value);

        private string GetInstrumentName() =>
            repository.GetInstrumentName(ViewModel.InstrumentId.Value);

        private void ErrorOnEmptyId(int? value, string displayName)
        {
            // Null is mapped to -1 and rejected, so any id of 0 or more passes. For example, null
            // becomes -1 and throws, while 0 returns.
            if ((value ?? -1) >= 0)
                return;

            throw new CancelException($"Das Feld \"{displayName}\" darf nicht leer sein.");
        }

        private void ErrorOnEmpty(object value, string displayName)
        {
            // Any non-null value passes, so an empty string or a default date would still count as
            // filled in.
            if (value != null)
                return;

            throw new CancelException($"Das Feld \"{displayName}\" darf nicht leer sein.");
        }
    }
}
