/*
 * Checks the DataTable behind a repository before saving. Added or modified rows are compared with
 * all non-deleted rows for a case-insensitive clash of Name or Kurzname. Each clash is stored as a
 * row error, and any error left in the table cancels the save with a CancelException.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Exceptions;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Flurstücksinfo
{
    public class FlurstücksinfoVerifier : IVerifier
    {
        private readonly IBaseRepository repository;

        public FlurstücksinfoVerifier(IBaseRepository repository)
        {
            this.repository = repository;
        }

        private DataTable GetDataTable()
        {
            return (DataTable)repository.DataSource;
        }

        public void Verify()
        {
            var dataTable = GetDataTable();
            // A null DataSource passes the cast as null, and the check is skipped without
            // throwing.
            if (dataTable == null)
                return;

            foreach (DataRow row in dataTable.Rows)
            {
                // Errors from a previous run are cleared first, so only the current data decides;
                // unchanged rows end up with no errors.
                row.ClearErrors();

                if (IsRowAddedOrModified(row))
                    continue;

                VerifyIfNamesUnique(dataTable, row);
            }

            if (dataTable.HasErrors)
                throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
        }

        private bool IsRowAddedOrModified(DataRow row)
        {
            // Returns true for rows that are neither Added nor Modified, and Verify skips those
            // rows.
            return row.RowState != DataRowState.Added && row.RowState != DataRowState.Modified;
        }

        private void VerifyIfNamesUnique(DataTable dataTable, DataRow row)
        {
            var name = row["Name"].ToString();
            var kurzname = row["Kurzname"].ToString();
            var id = (int)row["ID"];

            if (IsKurnameAndNameUnique(dataTable.Rows, kurzname, name, id))
                row.RowError = "Speichern nicht möglich, Name oder Kurzname bereits vergeben.";
        }

        public bool IsKurnameAndNameUnique(DataRowCollection rows, string kurzname, string name, int id)
        {
            // Returns true when another non-deleted row with a different ID has the same Kurzname
            // or the same Name, ignoring case. For example, "abc" clashes with "ABC", and equal
            // Names clash even when the Kurznamen differ.
            return rows.Cast<DataRow>().Any(row => row.RowState != DataRowState.Deleted && (IsSameKurzname(row, kurzname) || IsSameName(row, name)) && Except(id, row));
        }

        private bool Except(int id, DataRow r)
        {
            return (int)r["ID"] != id;
        }

        private bool IsSameKurzname(DataRow row, string kurzName)
        {
            return IsSame("Kurzname", row, kurzName);
        }

        private bool IsSameName(DataRow row, string name)
        {
            return IsSame("Name", row, name);
        }

        private bool IsSame(string columnName, DataRow row, string expectedText)
        {
            return row[columnName].ToString().Equals(expectedText, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
