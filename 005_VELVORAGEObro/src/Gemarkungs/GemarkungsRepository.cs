/*
 * Loads Gemarkung and Flurstück rows into an editable DataTable and can push edits made there onto
 * the matching rows of an Auftrag's sections (Abschnitte). MergeChangesToAbschnitte gets the
 * section ids from one aggregated SQL query and loads their GBAuftragGemarkung rows into a second
 * repository. For each modified row it finds target rows by the row's pre-edit Gemarkung, Flur and
 * Flurstück plus the section id, then copies the current values across. The caller's question
 * delegate decides whether that second repository is saved, left unsaved or the whole operation
 * cancelled. ExistsAbschnitteFor must be true before merging, because the id lookup splits a
 * string that is null when there are no sections.
 */
using System;
using System.Data;
using System.Linq;
using Autofac.Features.AttributeFilters;
using Autofac.Features.Metadata;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEOgraf.IO;

namespace VELVORA.GEObüro.Gemarkungs
{
    public class GemarkungsRepository : DataTableRepository
    {
        /// <summary>
        /// Used here only to import clipboard data into this repository's DataTable.
        /// </summary>
        readonly AlkisDatenHelper alkisDatenHelper;

        public GemarkungsRepository(IDbConnector connector, [KeyFilter(ViewTypes.Gemarkung)] ISelectQuery query, AlkisDatenHelper alkisDatenHelper) : base(connector, query)
        {
            this.alkisDatenHelper = alkisDatenHelper;
            AutoDefaultValues = true;
            // The predicate answers false only for #Gemarkung and Flur and true for every other
            // column.
            SetDefaultValue = SetDefaultValueForColumns;
        }

        bool SetDefaultValueForColumns(DataRow row, DataColumn column)
        {
            return column.ColumnName != "#Gemarkung" && column.ColumnName != "Flur";
        }

        public void ImportGGClipboardData()
        {
            // Writes into the same DataTable that is edited and merged here, not into a separate
            // copy.
            alkisDatenHelper.ImportGGClipboardDataTo(DataTable);
        }

        public string GetSchlüsselForGemarkung(int id)
        {
            var query =
$@"
SELECT Schlüssel
FROM GBGemarkung
WHERE ID={id}";

            return connector.ExecuteScalar<string>(query);
        }

        DataTableRepository GetAuftragGemarkungsRepository(int[] auftragsIds)
        {
            // The ids are ints, so the list is only digits and commas; for example, {12, 15} gives
            // IN (12,15).
            var sql =  @"
SELECT *
FROM GBAuftragGemarkung
WHERE #Auftrag IN (" + string.Join(",", auftragsIds) + @")
";

            return new DataTableRepository(connector, sql);
        }

        public void MergeChangesToAbschnitte(int auftragId, Func<bool?> askUserForCommit)
        {
            // GetAbschnittIds splits the aggregated id string, which is null when there are no
            // sections, so ExistsAbschnitteFor must have returned true first.
            var abschnittIds = GetAbschnittIds(auftragId);

            var repository = GetAuftragGemarkungsRepository(abschnittIds);
            var targetDataTable = LoadDataTable(repository);

            // Key values come from GetRowValue, so for an edited row they are the pre-edit values:
            // if Flur changed from 3 to 4, the sections are searched for Flur 3 and then receive
            // 4.
            foreach (DataRow row in DataTable.Rows)
            {
                var flurstück = GetRowValue(row, "Flurstück").ToString();
                var flur = GetRowValue(row, "Flur").ToString();
                var gemarkungsId = (int)GetRowValue(row, "#Gemarkung");
                // Only modified rows are propagated; added, deleted and unchanged rows leave the
                // sections untouched.
                if (row.RowState == DataRowState.Modified)
                {
                    // create stays at its default of false, so a section that lacks this Flurstück
                    // gets no new row.
                    ModifyOrCreateRowsInTargetDataTable(abschnittIds, targetDataTable, row, flurstück, flur, gemarkungsId);
                }
            }

            SaveFlurstückeToAbschnitte(askUserForCommit, repository);
        }

        void SaveFlurstückeToAbschnitte(Func<bool?> askUserForCommit, DataTableRepository repository)
        {
            if (!repository.HasChanges())
            {
                return;
            }

            // A null delegate and a null answer both leave result null, which is treated as
            // cancel.
            var result = askUserForCommit?.Invoke();

            if (!result.HasValue)
            {
                // Propagates to the caller so that the outer save is abandoned as well.
                throw new CancelException();
            }

            if (!result.Value)
            {
                // With a "no" answer the section edits are discarded unsaved and the caller
                // carries on.
                return;
            }

            repository.Save();
        }


        DataTable LoadDataTable(DataTableRepository repository)
        {
            repository.Load();
            return repository.DataTable;
        }

        object GetRowValue(DataRow row, string columnName)
        {
            // Added and Detached rows have no Original version, so they use Default; every other
            // row is read as it was last loaded or accepted.
            var rowVersion = row.RowState == DataRowState.Added || row.RowState == DataRowState.Detached ? DataRowVersion.Default : DataRowVersion.Original;
            return row[columnName, rowVersion];
        }

        void ModifyOrCreateRowsInTargetDataTable(int[] abschnittIds, DataTable targetDataTable, DataRow row, string flurstück, string flur, int gemarkungsId, bool create = false)
        {
            foreach (var abschnittId in abschnittIds)
            {
                if (ExistFlurstückInAuftrag(targetDataTable, flurstück, flur, gemarkungsId, abschnittId))
                {
                    UpdateRowInTargetDataTable(targetDataTable, row, flurstück, flur, gemarkungsId, abschnittId);
                }
                else if (create)
                {
                    CopyRowToTarget(targetDataTable, row, abschnittId);
                }
            }
        }
        void UpdateRowInTargetDataTable(DataTable targetDataTable, DataRow row, string flurstück, string flur, int gemarkungsId, int auftrag)
        {
            var existingRow = GetFlurstückRowFromTargetDataTable(targetDataTable, flurstück, flur, gemarkungsId, auftrag);
            CopyRowToRow(row, auftrag, existingRow);
        }

        void CopyRowToRow(DataRow row, int auftrag, DataRow existingRow)
        {
            foreach (DataColumn column in existingRow.Table.Columns)
            {
                if (!column.ReadOnly && row.Table.Columns.Contains(column.ColumnName))
                {
                    existingRow[column.ColumnName] = row[column.ColumnName];
                }
            }

            // This is set after the column copy so the section id overrides any #Auftrag value
            // copied from the source row.
            existingRow["#Auftrag"] = auftrag;
        }

        static DataRow GetFlurstückRowFromTargetDataTable(DataTable targetDataTable, string flurstück, string flur, int gemarkungsId, int auftrag)
        {
            // First throws when nothing matches; here it runs only after ExistFlurstückInAuftrag
            // found a row. Equals on the boxed value matches only when the column holds an Int32.
            return targetDataTable.AsEnumerable().First(r => r["#Gemarkung"].Equals(gemarkungsId) && r["Flurstück"].ToString() == flurstück && r["Flur"].ToString() == flur && (int)r["#Auftrag"] == auftrag);
        }

        void CopyRowToTarget(DataTable targetDataTable, DataRow row, int auftrag)
        {
            // NewRow starts with the table's column defaults; the row becomes Added only once
            // Rows.Add is called after the copy.
            var newRow = targetDataTable.NewRow();
            CopyRowToRow(row, auftrag, newRow);
            targetDataTable.Rows.Add(newRow);
        }

        bool ExistFlurstückInAuftrag(DataTable targetDataTable, string flurstück, string flur, int gemarkungsId, int auftrag)
        {
            return targetDataTable.AsEnumerable().Any(r => r["#Gemarkung"].Equals(gemarkungsId) && r["Flurstück"].ToString() == flurstück && r["Flur"].ToString() == flur && (int)r["#Auftrag"] == auftrag);
        }

        public bool ExistsAbschnitteFor(int auftragId)
        {
            // STRING_AGG over zero rows yields NULL, so a main Auftrag without sections gives
            // false.
            return GetAbschnitte(auftragId) != null;
        }

        int[] GetAbschnittIds(int auftragId)
        {
            var result = GetAbschnitte(auftragId);

            // For example, "12,15" becomes {12, 15}; RemoveEmptyEntries drops any empty pieces
            // before int.Parse.
            return result.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        }

        private string GetAbschnitte(int auftragId)
        {
            // Sections are GBAuftrag rows that point to the main Auftrag through
            // #Auftrag#Hauptauftrag and have a non-null Abschnitt.
            var query =
$@"
SELECT STRING_AGG(CAST(ID AS VARCHAR(MAX)), ',')
FROM GBAuftrag
WHERE #Auftrag#Hauptauftrag = {auftragId} AND Abschnitt IS NOT NULL";

            return connector.ExecuteScalar<string>(query);
        }
    }
}
