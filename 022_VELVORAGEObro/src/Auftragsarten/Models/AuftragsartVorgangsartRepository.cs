/*
 * Lists every Vorgangsart as a row of one Auftragsart's assignment table and persists only
 * assignments that were added or removed. After loading, the table is padded with each Vorgangsart
 * ID that has no row yet, and those rows keep an empty #Auftragsart. IsRowChanged and the
 * RowUpdating handler, which is attached when the adapter is created, rely on the same new and
 * deleted checks. Rows with a cleared #Auftragsart are deleted by a hand-built command; other new
 * or altered rows reach the adapter, and everything else is skipped.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Linq;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Auftragsarten.Models
{
    public class AuftragsartVorgangsartRepository : DataRowItemRepository<AuftragsartVorgangsart, IAuftragsartVorgangsart>
    {
        public AuftragsartVorgangsartRepository(IDbConnector connector, AuftragsartVorgangsartQuery query) : base(connector, query)
        {
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Allowing null lets padded rows stand for Vorgangsarten that are not assigned.
            dataTable.Columns["#Auftragsart"].AllowDBNull = true;
            dataTable.Columns["DefaultAuftragsartId"].AllowDBNull = false;
            // Padded rows get the query's AuftragsartId from this default, so the non-null column
            // is filled without code in the loop below.
            dataTable.Columns["DefaultAuftragsartId"].DefaultValue = ((AuftragsartVorgangsartQuery)query).AuftragsartId;
            AddMissingVorgangsarten();
        }

        protected override bool IsRowChanged(DataRow row) 
            => IsNewEntry(row) || IsDeletedEntry(row);

        /// <summary>
        /// Only rows added since loading and given an int #Auftragsart count as new; a padded row
        /// left at DBNull does not.
        /// </summary>
        private bool IsNewEntry(DataRow row)
            => row["#Auftragsart"] is int && !row.HasVersion(DataRowVersion.Original);

        private bool IsDeletedEntry(DataRow row)
        {
            // Example: original 3 and current DBNull give 3 != null, so the row counts as deleted;
            // equal values, or no Original version, do not.
            return row.HasVersion(DataRowVersion.Original) && row["#Auftragsart"] as int? != row["#Auftragsart", DataRowVersion.Original] as int?;
        }

        private void AddMissingVorgangsarten()
        {
            // Evaluated lazily inside RemoveAll, before the loop adds rows, so the padded rows
            // never affect the result.
            var zugeordneteVorgangsarten = dataTable.Select().Select(o => (int)o["#Vorgangsart"]);
            var vorgangsartenIds = GetVorgangsartenIds().ToList();
            vorgangsartenIds.RemoveAll(o => zugeordneteVorgangsarten.Contains(o));
            foreach (var vorgangsartenId in vorgangsartenIds)
            {
                var row = dataTable.NewRow();
                row["#Vorgangsart"] = vorgangsartenId;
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
                // Rows with nothing to write are skipped and accepted, so they stay out of later
                // updates.
                e.Status = UpdateStatus.SkipCurrentRow;
                e.Row.AcceptChanges();
            }
            else if (e.Row["#Auftragsart"] == System.DBNull.Value)
            {
                // The current #Auftragsart is DBNull, so the delete takes the Original value to
                // find the stored assignment.
                using (var command = connector.CreateCommand("Delete from GBAuftragsartVorgangsart where #Auftragsart = ? and #Vorgangsart = ?"))
                {
                    command.Parameters.AddWithValue("@Auftragsart", e.Row["#Auftragsart", DataRowVersion.Original]);
                    command.Parameters.AddWithValue("@Vorgangsart", e.Row["#Vorgangsart"]);
                    command.ExecuteNonQuery();
                }
                e.Status = UpdateStatus.SkipCurrentRow;
                e.Row.AcceptChanges();
            }
        }

        private int[] GetVorgangsartenIds()
        {
            const string sql = "select ID from GBVorgangsart where ID = 1 or ID>=10 ";
            var table = new DataTable();
            connector.CreateDataAdapter(sql).Fill(table);
            // The cast assumes an integer ID column; a null ID would throw.
            return table.Select().Select(o => (int)o["ID"]).ToArray();
        }
    }
}
