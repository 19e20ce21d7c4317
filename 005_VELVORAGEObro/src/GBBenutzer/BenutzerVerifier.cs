/*
 * Checks the user table before saving. Messages are written into each row's RowError, and a
 * CancelException is thrown when any row still has errors. Errors from earlier runs are cleared
 * row by row first. A row that is not deleted needs a Rechtegruppe, a password when WebApp is
 * true, and a non-empty Kurzname that is unique regardless of case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.GBBenutzer
{
    public class BenutzerVerifier : IVerifier
    {
        private readonly BenutzerRepository benutzerRepository;

        public BenutzerVerifier(BenutzerRepository benutzerRepository)
        {
            this.benutzerRepository = benutzerRepository;
        }

        public void Verify()
        {
            var kurznamen = new HashSet<string>();

            // Iterates all rows, including deleted ones. ClearErrors runs before the deleted check
            // so that deleted rows keep no stale errors.
            foreach (DataRow row in benutzerRepository.DataTable.Rows)
            {
                row.ClearErrors();
                if (IsRowDeleted(row))
                    continue;

                if (IsRechtegruppeInvalid(row))
                    AddErrorToRow(row, "Rechtegruppe muss angegeben werden.");

                if (IsGEObüroMobileSetWithoutPassword(row))
                    AddErrorToRow(row, "Um GEObüro Mobile nutzen zu können muss zwingend ein Passwort gesetzt werden.");

                // A missing Kurzname skips the uniqueness check and is not added to the set.
                if (IsKurznameInvalid(row))
                {
                    AddErrorToRow(row, "Der Kurzname muss angegeben werden.");
                    continue;
                }

                // The first occurrence wins. Example: rows "abc" and then "ABC" leave only the
                // second row flagged.
                if (KurznameAlreadyExists(kurznamen, row))
                    AddErrorToRow(row, "Der Kurzname muss eindeutig sein.");
                else
                    AddKurznameToKurznamenHashset(kurznamen, row);
            }

            if (ExistErrors())
                throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
        }

        private void AddKurznameToKurznamenHashset(HashSet<string> kurznamen, DataRow row)
        {
            var kurzname = GetUpperKurznameFromRow(row);
            kurznamen.Add(kurzname);
        }

        private string GetUpperKurznameFromRow(DataRow row)
        {
            return row["Kurzname"].ToString().ToUpper();
        }

        private void AddErrorToRow(DataRow row, string error)
        {
            // Several messages on one row are joined with a single space.
            if (string.IsNullOrEmpty(row.RowError))
            {
                row.RowError = error;
                return;
            }

            row.RowError += " ";
            row.RowError += error;
        }

        private bool KurznameAlreadyExists(HashSet<string> kurznamen, DataRow row)
        {
            var kurzname = GetUpperKurznameFromRow(row);
            return kurznamen.Contains(kurzname);
        }

        private bool IsKurznameInvalid(DataRow row)
        {
            return row["Kurzname"] == null || row["Kurzname"].ToString() == string.Empty;
        }

        private bool IsGEObüroMobileSetWithoutPassword(DataRow row)
        {
            // WebApp must hold a boxed true. Any non-string Passwort, such as DBNull, counts as
            // missing.
            return true.Equals(row["WebApp"]) && !(row["Passwort"] is string);
        }
        
        private bool IsRechtegruppeInvalid(DataRow row)
        {
            // Both DBNull and 0 count as missing.
            return row["#Rechtegruppe"] is DBNull || (row["#Rechtegruppe"] is int it && it == 0);
        }

        private bool IsRowDeleted(DataRow row)
        {
            return row.RowState == DataRowState.Deleted;
        }

        /// <summary>
        /// HasErrors covers every row of the table.
        /// </summary>
        private bool ExistErrors() => benutzerRepository.DataTable.HasErrors;

    }
}
