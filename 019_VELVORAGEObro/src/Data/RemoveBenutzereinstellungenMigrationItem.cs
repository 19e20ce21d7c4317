/*
 * Migration step that deletes stored user settings for a given set of tables: it builds one SQL
 * delete per table name, then runs the base SQL migration.
 */
using System;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    public class RemoveBenutzereinstellungenMigrationItem : SQLMigrationItem
    {
        private readonly string[] tabellenNamen;

        public RemoveBenutzereinstellungenMigrationItem(Guid guid, string name, string[] tabellenNamen) : base(guid,
            name)
        {
            this.tabellenNamen = tabellenNamen;
        }

        protected override void ProcessMigration()
        {
            // An empty name array yields no statements. The array is filled before the base call
            // so that the base call sees the full list.
            sqlStmts = new string[tabellenNamen.Length];
            for (var i = 0; i < tabellenNamen.Length; ++i)
            {
                sqlStmts[i] = Queries.GBBenutzereinstellungen.Delete(tabellenNamen[i]);
            }

            base.ProcessMigration();
        }
    }
}
