/*
 * Turns the Konfig column of GBRechtegruppe into an XML-typed column. All ID and Konfig values are
 * first read into a DataTable, and each configuration is deserialized and serialized again through
 * the factory. The column is then dropped and added again as XML NULL, and the adapter writes the
 * rewritten values back. The table has to be filled before the drop, because the drop discards the
 * stored values and the in-memory rows become their only copy.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Data
{
    public class MigrateRechtegruppeKonfigMigrationItem : MigrationItem
    {
        public MigrateRechtegruppeKonfigMigrationItem(Guid guid) : base(guid, "Migriere Rechtegruppe.Konfig zu Xml-Type") { }

        protected override void ProcessMigration()
        {

            using (DataTable _table = new DataTable())
            {
                using (var _dataAdapter = GBDB.Instance.CreateDataAdapter("select ID,Konfig from GBRechtegruppe", d =>
                {
                    // The command builder derives the update command from the select on the
                    // adapter. SetAllValues = false sends only the changed columns.
                    var _commandBuilder = new System.Data.OleDb.OleDbCommandBuilder(d);
                    _commandBuilder.ConflictOption = ConflictOption.CompareAllSearchableValues;
                    _commandBuilder.SetAllValues = false;
                }))
                {
                    _dataAdapter.Fill(_table);

                    RechtekonfigurationsFactory _rechtekonfigurationsFactory = new RechtekonfigurationsFactory(
                        () => GBForm.GEObüroParameter, GBDB.Instance, VELVORA.Core.Forms.CoreFactory.CreateUserCommunicatorLazy());

                    foreach (DataRow row in _table.Rows)
                    {
                        // The stored text goes through ToString; the factory turns it into a
                        // configuration object and back into a string for the new column.
                        var config = _rechtekonfigurationsFactory.CreateDeserializedRechtekonfiguration(row["Konfig"].ToString());
                        row["Konfig"] = _rechtekonfigurationsFactory.CreateRechtekonfigString(config);
                    }


                    GBDB.Instance.ExecuteNonQuery(VELVORA.Core.Data.Queries.Table.DropColumn("GBRechtegruppe", "Konfig"));
                    GBDB.Instance.ExecuteNonQuery(VELVORA.Core.Data.Queries.Table.AddColumn("GBRechtegruppe", "Konfig", "XML NULL"));

                    // This runs after the column has been re-added, so that the modified rows have
                    // a column to be written into by ID.
                    _dataAdapter.Update(_table);
                }
            }
        }
    }
}
