/*
 * A SQL migration step that deletes stored user settings for the given table names. The base is
 * constructed without statements. ProcessMigration fills sqlStmts with one delete per table before
 * running the base.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System;

namespace VELVORA.GEObüro.Data
{
    public class RemoveBenutzereinstellungenMigrationItem : SQLMigrationItem
    {
        private readonly string[] tabellenNamen;

        public RemoveBenutzereinstellungenMigrationItem(Guid guid, string name, string[] tabellenNamen) : base(guid, name, (string[])null, null, null)
        {
            this.tabellenNamen = tabellenNamen;
        }

        protected override void ProcessMigration()
        {
            // An empty array yields no statements.
            sqlStmts = new string[tabellenNamen.Length];
            for (int i = 0; i < tabellenNamen.Length; i++)
            {
                sqlStmts[i] = Queries.GBBenutzereinstellungen.Delete(tabellenNamen[i]);
            }
            base.ProcessMigration();
        }
    }
}
