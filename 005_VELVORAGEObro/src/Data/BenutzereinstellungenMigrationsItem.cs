/*
 * Base for migrations that rewrite stored user settings. It loads every GBBenutzereinstellungen
 * row for one settings name, deserializes each row's Data bytes, and hands each resulting
 * Hashtable with the row ID to the subclass's Migrate.
 */
using System;
using System.Collections;
using System.Data;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data;

public abstract class BenutzereinstellungenMigrationsItem : MigrationItem
{
    private readonly string settingsName;
    private BinarySerializer binarySerializer = new BinarySerializer();
    protected BenutzereinstellungenMigrationsItem(Guid guid, string name, string settingsName) : base(guid, name)
    {
        this.settingsName = settingsName;
    }

    private DataTable GetDataTable()
    {
        string sql = Queries.GBBenutzereinstellungen.SelectData(settingsName);

        var adapter = GBDB.Instance.CreateDataAdapter(sql);
        DataTable der = new DataTable();
        adapter.Fill(der);

        return der;
    }

    protected abstract void Migrate(int benutzerEinstellungenId, Hashtable hashtable);

    protected override void ProcessMigration()
    {
        using (var table = GetDataTable())
        {
            foreach (DataRow row in table.Rows)
            {
                var byteArray = row["Data"] as byte[];
                var hashTable = binarySerializer.Deserialize(byteArray) as Hashtable;

                // Rows whose data does not deserialize to a Hashtable are skipped.
                if (hashTable != null)
                {
                    int id = (int)row["ID"];

                    Migrate(id, hashTable);

                }
            }
        }
    }
}
