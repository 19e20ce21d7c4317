/*
 * Lists the tables that have a Kurzname column, always including GBMitarbeiter and excluding
 * GBArtikelstamm and GBAdresstyp.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Linq;

namespace VELVORA.GEObüro.Data
{
    public class TabellenMitKurznamenRepository : TabellenMitColumnRepository
    {
        public TabellenMitKurznamenRepository(IDbConnector connector)
            : base(connector, "Kurzname")
        {
        }

        protected override void OnLoaded()
        {
            // The base step removes GBArtikelstamm first; GBMitarbeiter is then added if missing,
            // and GBAdresstyp is removed.
            base.OnLoaded();

            AddMissingTables();

            RemoveUnneccessaryTables();
        }


        private void RemoveUnneccessaryTables()
        {
            RemoveTableRow("GBAdresstyp");
        }

        void AddMissingTables()
        {
            var tabellen = GetTabellen();
            var tabelle = "GBMitarbeiter";
            var exists = tabellen.Contains(tabelle);
            if (!exists)
            {
                // A one-element row fills the first column, the TABLE_NAME column of the query.
                DataTable.Rows.Add(new object[] { tabelle });
            }
        }
    }
}
