/*
 * Loads the user-data columns of an order type into a table, flags each row in an "Anzeigen"
 * column from the stored visible list, orders the rows by the stored sort list, and writes both
 * lists back as comma-joined column names. The select query supplies one row per column, with
 * "Name" showing underscores as spaces and "_column_name" holding the raw name. The stored lists
 * hold raw names, and FormatAuftragsdaten turns them into display names before they are compared
 * with "Name". OnLoaded flags and sorts the rows and then accepts changes, so
 * HasAuftragsdatenChanged reports only later edits.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.DAL.Auftragsart;
using System;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.AuftragsartZusätzlicheAuftragsdaten.Dal
{
    public class AuftragsartZusätzlicheAuftragsdatenRepository : DataTableRepository
    {
        /// <summary>
        /// The id is read from the select query given to the constructor, so changing that query's
        /// AuftragsartId redirects every later read and write.
        /// </summary>
        public int AuftragsartId => GetAuftragsartId();

        private int GetAuftragsartId()
        {
            return ((IAuftragsartSelectQuery)query).AuftragsartId;
        }

        private string selectQuery => $@"
SELECT _Auftragsdaten
FROM GBAuftragsart
WHERE _Auftragsdaten IS NOT NULL AND ID = {AuftragsartId}";

        private string selectSortierungQuery => $@"
SELECT _AuftragsdatenSortierung
FROM GBAuftragsart
WHERE _AuftragsdatenSortierung IS NOT NULL AND ID = {AuftragsartId}";

        public AuftragsartZusätzlicheAuftragsdatenRepository(IDbConnector connector, AuftragsartZusätzlicheAuftragsdatenSelectQuery select)
        : base(connector, select)
        {

        }

        /// <summary>
        /// Only modified rows count; added or deleted rows are not reported.
        /// </summary>
        public bool HasAuftragsdatenChanged()
        {
            return dataTable
                        .Select()
                        .Any(row => row.RowState == DataRowState.Modified);
        }

        public void SaveAuftragsdaten()
        {
            // When every row is flagged, NULL is stored instead of a list. A null list marks every
            // row visible on load, so columns added to the table later are shown as well.
            if (IsAlleAuftragdatenGewählt())
                SaveAlleAuftragsdaten();
            else
                SaveGewählteAuftragsdaten();

            SaveAuftragsdatenSortierung();
            AcceptChanges();
        }

        private void SaveAuftragsdatenSortierung()
        {
            // Every row is listed, visible or not, in current table order; for example, rows
            // Plan_Nr and Ort give "Plan_Nr,Ort".
            var sortOrder = string.Join(",", dataTable
                                            .AsEnumerable()
                                            .Select(row => row["_column_name"] as string));

            var query = $@"
UPDATE GBAuftragsart
SET _AuftragsdatenSortierung = ?
WHERE ID = {AuftragsartId}";

            connector.ExecuteNonQuery(query, sortOrder);
        }

        private bool IsAlleAuftragdatenGewählt()
        {
            return dataTable
                .Select()
                .All(row => row.Field<bool>("Anzeigen"));
        }

        private void SaveAlleAuftragsdaten()
        {
            var query = $@"
UPDATE GBAuftragsart
SET _Auftragsdaten = NULL
WHERE ID = {AuftragsartId}";

            connector.ExecuteNonQuery(query);
        }

        private void SaveGewählteAuftragsdaten()
        {
            var auftragsdaten = dataTable
                .AsEnumerable()
                .Where(row => row.Field<bool>("Anzeigen"))
                .Select(row => row["_column_name"] as string)
                .ToArray();

            string auftragsdatenQueryString = string.Join(",", auftragsdaten);

            var query = $@"
UPDATE GBAuftragsart
SET _Auftragsdaten = ?
WHERE ID = {AuftragsartId}";

            connector.ExecuteNonQuery(query, auftragsdatenQueryString);
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // The flag column must exist and be filled before sorting, because the sort key reads
            // "Anzeigen".
            SetAnzeigenCheckbox();
            SetAllColumnsNotReadOnly();

            // CopyToDataTable throws on an empty sequence, so an empty table skips sorting.
            if (DataTable.Rows.Count != 0)
            {
                SortAuftragsdaten();
            }
            // Accepting here makes the new flags and the reordered rows count as unmodified, so
            // HasAuftragsdatenChanged starts out false.
            AcceptChanges();
        }

        private void SetAllColumnsNotReadOnly()
        {
            foreach (DataColumn column in dataTable.Columns)
            {
                column.ReadOnly = false;
            }
        }

        private void SortAuftragsdaten()
        {
            var sortOrder = GetAuftragsdatenSortierungAsArray();

            if (IsSortOrderNullOrEmpty(sortOrder)) return;

            // The ordering is evaluated lazily over this same table, so it is copied out before
            // the table is cleared, and ImportRow puts the rows back in sorted order.
            var sorted = SortRowsBySortorder(sortOrder)
                            .CopyToDataTable();

            ClearDataTable();

            SetSortedRows(sorted);
        }

        private bool IsSortOrderNullOrEmpty(string[] sortOrder)
        {
            return sortOrder == null || sortOrder.Length < 0;
        }

        private void ClearDataTable()
        {
            DataTable.Clear();
        }

        private void SetSortedRows(DataTable sorted)
        {
            foreach (DataRow row in sorted.Rows)
            {
                DataTable.ImportRow(row);
            }
        }

        /// <summary>
        /// Hidden rows get int.MaxValue and go last. Visible rows sort by their position in the
        /// stored list, and a visible name missing from the list gets -1 and comes first. For
        /// example, with list "B,A" and rows A, B, C (visible, unlisted) and D (hidden), the result
        /// is C, B, A, D; OrderBy keeps ties in table order.
        /// </summary>
        private OrderedEnumerableRowCollection<DataRow> SortRowsBySortorder(string[] sortOrder)
        {
            return dataTable.AsEnumerable()
                .OrderBy(row =>
                {
                    var isVisible = row.Field<bool>("Anzeigen");
                    var columnName = row["Name"].ToString();

                    if (!isVisible)
                    {
                        return int.MaxValue;
                    }
                    return Array.IndexOf(sortOrder, columnName);
                });
        }

        public void SetAnzeigenCheckbox()
        {
            AddAnzeigenColumnIfNotExists();

            var visibleNames = GetAuftragsdatenAsArray();
            SetDataIntoAnzeigenColumn(visibleNames);
        }

        private void SetDataIntoAnzeigenColumn(string[] visibleNames)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                string columnName = row["Name"] as string;
                // A null list means no restriction, so every row is flagged.
                row["Anzeigen"] = visibleNames == null || visibleNames.Contains(columnName);
            }
        }

        private void AddAnzeigenColumnIfNotExists()
        {
            if (!dataTable.Columns.Contains("Anzeigen"))
            {
                dataTable.Columns.Add("Anzeigen", typeof(bool));
            }
        }

        public string[] GetAuftragsdatenAsArray()
        {
            var auftragsdaten = GetAuftragsdatenAsString();

            if (auftragsdaten != null)
            {
                return FormatAuftragsdaten(auftragsdaten);
            }
            return null;
        }

        /// <summary>
        /// A stored raw name such as "Plan_Nr" becomes "Plan Nr", which matches the "Name" column
        /// built by the select query's REPLACE.
        /// </summary>
        public string[] FormatAuftragsdaten(string auftragsdaten)
        {
            return Array.ConvertAll(auftragsdaten.Split(','), rowName => rowName.Replace('_', ' '));
        }

        public string GetAuftragsdatenAsString()
        {
            string query = selectQuery;
            return connector.ExecuteScalar<string>(query);
        }

        public string[] GetAuftragsdatenSortierungAsArray()
        {
            var auftragsdaten = GetAuftragsdatenSortierungAsString();

            if (auftragsdaten != null)
            {
                return FormatAuftragsdaten(auftragsdaten);
            }
            return null;
        }

        public string GetAuftragsdatenSortierungAsString()
        {
            string query = selectSortierungQuery;
            return connector.ExecuteScalar<string>(query);
        }
    }
}
