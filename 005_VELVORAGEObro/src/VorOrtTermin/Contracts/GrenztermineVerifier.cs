/*
 * Checks every row of the repository's DataTable before a save and throws CancelException while
 * any row error remains. Deleted rows are restored unless the user confirms the deletion. Added or
 * modified rows need Auftrag and Datum, and a Datum in the past needs confirmation. Two Termine of
 * the same Mitarbeiter on the same day less than 15 minutes apart also need confirmation. Every
 * declined question or missing value becomes a DataRow error, which the table-wide check at the
 * end sees.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.VorOrtTermin.DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.VorOrtTermin.Contracts
{
    /// <summary>
    /// GrenztermineVerifier verifies before saving.
    /// </summary>
    /// <remarks>
    /// Checkt und stellt sicher, dass alle Termine mindestens 15 Minuten auseinanderliegen.
    /// Und nach (bei Bedarf) das Löschen verweigert.
    /// nach bestätigung des bereits verstrichenen Datums
    /// wird alles geprüft was für das speichern notwendig ist. 
    /// Wenn die Verifizierung abgeschlossen ist, dann erfolgt
    /// der Rückruf, in welchem alle Änderungen in das Repository bzw. die Datenbank übergeben werden.
    /// </remarks>
    public class GrenztermineVerifier : IVerifier
    {
        private readonly GrenztermineRepository grenztermineRepository;
        private readonly Lazy<IUserCommunicator> userCommunicator;

        public GrenztermineVerifier(GrenztermineRepository grenztermineRepository, Lazy<IUserCommunicator> userCommunicator) : base()
        {
            this.userCommunicator = userCommunicator;
            this.grenztermineRepository = grenztermineRepository;
        }

        #region IVerifier
        ///<exception cref="CancelException"/>
        public void Verify()
        {
            //Perform verification here and set row errors when appropriate
            // Set row error if rows invalid = value in date is earlier than current date;
            IEnumerable<DataRow> datarows = grenztermineRepository.DataTable.Rows.Cast<DataRow>();
            // Rows are handled one after another, and each question reaches the user when its row
            // is checked.
            foreach (DataRow row in datarows)
            {
                // Clears errors left from an earlier attempt. It also clears an error that an
                // earlier row's pair check put on this row; this row's own checks set it again if
                // the conflict remains and the user declines again.
                ClearErrors(row);
                
                // Runs before the added-or-modified check: a restored row has state Unchanged
                // after RejectChanges, so the later check skips it.
                CheckDeletedRows(row);
                
                CheckAddedOrModifiedRows(row);
            }

            // Checks the whole table, so an error set on any row, including one set through
            // another row's pair check, cancels the save.
            if (ExistErrors())
            {
                throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
            }
        }

        private void ClearErrors(DataRow row)
        {
            row.ClearErrors();
        }

        private void CheckDeletedRows(DataRow row)
        {
            if (IsRowDeleted(row) && !QuestionReallyDelete())
            {
                row.RejectChanges();
            }
        }

        private bool QuestionReallyDelete()
        {
            return userCommunicator.Value.Question("Gelöschte Vor-Ort Termine", "Vor-Ort Termin mit allen untergeordneten Vorgängen wirklich löschen?");
        }

        private bool IsRowDeleted(DataRow row)
        {
            return row.RowState == DataRowState.Deleted;
        }

        private void CheckAddedOrModifiedRows(DataRow row)
        {
            if (IsRowAddedOrModified(row))
            {
                // The order matters: CheckDate casts Datum to DateTime, which works only once
                // CheckRequiredColumns has confirmed it is not DBNull, and the 15-minute check
                // runs only on rows that passed both.
                if (!CheckRequiredColumns(row)) { return; }
                if (!CheckDate(row)) { return; }
                CheckDateDifferences(row);
            }
        }

        private bool CheckRequiredColumns(DataRow row)
        {
            var missingRequiredColumns = new List<string>();

            if (row["#Auftrag"] is DBNull)
            {
                missingRequiredColumns.Add("Auftrag");
            }
            if (row["Datum"] is DBNull)
            {
                missingRequiredColumns.Add("Datum");
            }

            // Both missing columns give one message, for example "Auftrag, Datum muss eingegeben
            // werden.".
            if (missingRequiredColumns.Any())
            {
                var missingRequiredColumnString = string.Join(", ", missingRequiredColumns);
                row.RowError = missingRequiredColumnString + " muss eingegeben werden.";
            }

            return !row.HasErrors;
        }

        private bool CheckDate(DataRow row)
        {
            // A Datum equal to the current moment counts as past; answering yes leaves the row
            // without an error.
            if ((DateTime)row["Datum"] <= DateTime.Now)
            {
                if (!QuestionReallySavePastDates())
                {
                    row.RowError = "Datum liegt in der Vergangenheit";
                }
            }
            return !row.HasErrors;
        }

        private bool QuestionReallySavePastDates()
        {
            return userCommunicator.Value.Question("Abgelaufenes Datum", "Datum liegt in der Vergangenheit!\nTrotzdem speichern?");
        }
         
        private bool CheckDateDifferences(DataRow row1)
        {
            // Compares against every row of the table, unchanged ones included, and stops at the
            // first pair whose conflict the user does not accept.
            IEnumerable<DataRow> allrows = grenztermineRepository.DataTable.Rows.Cast<DataRow>();
            foreach (DataRow row2 in allrows)
            {
                // The Deleted check comes first because reading Datum from a deleted DataRow
                // throws DeletedRowInaccessibleException.
                if (IsRowDeleted(row2) || row2["Datum"] is DBNull) { continue; }
                // Only other rows of the same Mitarbeiter on the same calendar day reach the time
                // check.
                if (RowsAreIdentical(row1, row2) || RowsHaveDifferentMitarbeiter(row1, row2) || RowsHaveDifferentDates(row1, row2)) { continue; }
                
                if (!CheckTimeDifference(row1, row2))
                {
                    return false;
                }
            }
            return true;
        }

        private bool CheckTimeDifference(DataRow row1, DataRow row2)
        {
            DateTime datetime1 = (DateTime)row1["Datum"];
            DateTime datetime2 = (DateTime)row2["Datum"];
            TimeSpan diff = datetime1.Subtract(datetime2);

            if (LessThen15MinuteDifference(diff))
            {
                // Answering yes leaves both rows without an error; answering no marks both rows of
                // the pair with the same error.
                if (!QuestionReallySaveCloseTogetherDates(datetime1))
                {
                    var rowError = "Weniger als 15 Minuten zwischen zwei Grenzterminen";
                    row1.RowError = rowError;
                    row2.RowError = rowError;
                }
            }
            return !(row1.HasErrors || row2.HasErrors);
        }

        private bool QuestionReallySaveCloseTogetherDates(DateTime datetime1)
        {
            return userCommunicator.Value.Question("Termine liegen dicht beieinander", $"Weniger als 15 Minuten zwischen zwei Grenzterminen am {datetime1.ToShortDateString()}!\nTrotzdem speichern?");
        }

        private bool LessThen15MinuteDifference(TimeSpan diff)
        {
            // Seconds are ignored and the sign does not matter: 10:00 against 10:14:59 gives -14
            // minutes and counts, 10:00 against 10:15 gives -15 and does not, and 10:00 against
            // 9:50 gives 10 and counts.
            return diff.Days == 0 && diff.Hours == 0 && Math.Abs(diff.Minutes) < 15;
        }

        private bool RowsHaveDifferentDates(DataRow row1, DataRow row2)
        {
            DateTime datetime1 = (DateTime)row1["Datum"];
            DateTime datetime2 = (DateTime)row2["Datum"];
            return !datetime1.Date.Equals(datetime2.Date);
        }

        private bool RowsHaveDifferentMitarbeiter(DataRow row1, DataRow row2)
        {
            // Compares the boxed column values with Equals, so two rows that both hold DBNull here
            // count as the same Mitarbeiter.
            return !row1["#Mitarbeiter#VorOrtTermin"].Equals(row2["#Mitarbeiter#VorOrtTermin"]);
        }

        private bool RowsAreIdentical(DataRow row1, DataRow row2)
        {
            // Reference comparison, which keeps a row from being compared with itself.
            return row1 == row2;
        }

        private bool IsRowAddedOrModified(DataRow row)
        {
            return row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified;
        }

        private bool ExistErrors()
        {
            return grenztermineRepository.DataTable.HasErrors;
        }
        #endregion
    }
}
