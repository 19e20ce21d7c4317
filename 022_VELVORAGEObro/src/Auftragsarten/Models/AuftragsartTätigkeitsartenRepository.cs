/*
 * Lists every Tätigkeitsart as a row of one Auftragsart's assignment table and writes back only
 * assignments that were added or removed. OnLoaded pads the table with each Tätigkeitsart ID not
 * yet present, leaving #Auftragsart empty on those rows. IsRowChanged and the RowUpdating handler,
 * which OnAdapterCreated attaches, use the same two checks. Rows that are newly assigned, or whose
 * assignment changed to another value, go to the adapter's own command. Rows whose #Auftragsart
 * was cleared are removed by a direct delete, and all other rows are skipped.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Linq;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Auftragsarten.Models
{
    internal class AuftragsartTätigkeitsartenRepository : DataRowItemRepository<AuftragsartTätigkeitsart, IAuftragsartTätigkeitsart>
    {
        public AuftragsartTätigkeitsartenRepository(IDbConnector connector, AuftragsartTätigkeitsartenQuery query) : base(connector, query)
        {
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Nullable so that padded rows can carry no Auftragsart, which is how an unassigned
            // Tätigkeitsart appears in the table.
            dataTable.Columns["#Auftragsart"].AllowDBNull = true;
            dataTable.Columns["DefaultAuftragsartId"].AllowDBNull = false;
            // New rows take the query's AuftragsartId here, so padded rows meet the non-null rule
            // without setting it themselves.
            dataTable.Columns["DefaultAuftragsartId"].DefaultValue = ((AuftragsartTätigkeitsartenQuery)query).AuftragsartId;
            AddMissingTätigkeitsarten();
        }

        protected override bool IsRowChanged(DataRow row)
            => IsNewEntry(row) || IsDeletedEntry(row);

        private bool IsNewEntry(DataRow row)
            => row["#Auftragsart"] is int && !row.HasVersion(DataRowVersion.Original);

        private bool IsDeletedEntry(DataRow row)
        {
            // `as int?` turns DBNull into null, so original 7 against current DBNull compares 7 !=
            // null and counts as deleted; original 7 against current 9 also counts.
            return row.HasVersion(DataRowVersion.Original) && row["#Auftragsart"] as int? != row["#Auftragsart", DataRowVersion.Original] as int?;
        }

        private void AddMissingTätigkeitsarten()
        {
            // Deferred query, enumerated inside RemoveAll before any row is added; a DBNull
            // #Tätigkeitsart would make the cast throw.
            var zugeordneteTätigkeitsarten = dataTable.Select().Select(o => (int)o["#Tätigkeitsart"]);
            var tätigkeitsartenIds = GetTätigkeitsartenIds().ToList();
            tätigkeitsartenIds.RemoveAll(o => zugeordneteTätigkeitsarten.Contains(o));
            foreach (var tätigkeitsartenId in tätigkeitsartenIds)
            {
                var row = dataTable.NewRow();
                row["#Tätigkeitsart"] = tätigkeitsartenId;
                dataTable.Rows.Add(row);
            }
        }

        protected override void OnAdapterCreated(OleDbDataAdapter adapter)
        {
            base.OnAdapterCreated(adapter);
            adapter.RowUpdating += Adapter_RowUpdating;
        }

        private void Adapter_RowUpdating(object sender, OleDbRowUpdatingEventArgs e)
        {
            if (!IsNewEntry(e.Row) && !IsDeletedEntry(e.Row))
            {
                // Skipping alone would leave the row modified, so AcceptChanges marks it unchanged
                // as well.
                e.Status = UpdateStatus.SkipCurrentRow;
                e.Row.AcceptChanges();
            }
            else if (e.Row["#Auftragsart"] == System.DBNull.Value)
            {
                // A cleared #Auftragsart means the assignment was removed; the key uses the
                // Original version because the current value is DBNull.
                using (var command = connector.CreateCommand("Delete from GBAuftragsartTätigkeitsart where #Auftragsart = ? and #Tätigkeitsart = ?"))
                {
                    command.Parameters.AddWithValue("@Auftragsart", e.Row["#Auftragsart", DataRowVersion.Original]);
                    command.Parameters.AddWithValue("@Tätigkeitsart", e.Row["#Tätigkeitsart"]);
                    command.ExecuteNonQuery();
                }
                e.Status = UpdateStatus.SkipCurrentRow;
                e.Row.AcceptChanges();
            }
        }

        private int[] GetTätigkeitsartenIds()
        {
            const string sql = "select ID from GBTätigkeitsart where ID > 5 and ID != 256";
            var table = new DataTable();
            connector.CreateDataAdapter(sql).Fill(table);
            return table.Select().Select(o => (int)o["ID"]).ToArray();
        }
    }
}
