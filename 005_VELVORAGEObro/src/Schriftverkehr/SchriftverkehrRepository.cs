/*
 * Loads correspondence rows and enriches them after each load. It adds four helper columns. It
 * then writes each address's non-blank Adresstyp values (space separated) and Info texts (newline
 * separated) into every row of that address. Vorlage and BenutzerBearbeiterId are only created
 * here, not filled. Every row must hold a non-null int in "#Adresse"; otherwise Field<int> throws
 * during grouping.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.Schriftverkehr
{
    public class SchriftverkehrRepository : DataRowItemRepository<SchriftverkehrsItem, ISchriftverkehrsItem>
    {
        public SchriftverkehrRepository(IDbConnector connector, SchriftverkehrQuery query) : base(connector, query)
        {
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // AddColumn skips names that already exist, so a repeated load does not throw on
            // duplicate column names.
            AddColumn("Adresstypen");
            AddColumn("Infos");
            AddColumn("Vorlage");
            AddColumn("BenutzerBearbeiterId");
            FillAdresstypenColumn();
        }

        private void AddColumn(string name)
        {
            if (DataTable.Columns.Contains(name))
            {
                return;
            }
            DataTable.Columns.Add(name);
        }

        private void FillAdresstypenColumn()
        {
            Dictionary<int, (string Adresstypen, string Infos)> dict = GetAdressIdToAdressTypDictionary();
            FillAdressGroupColumnsWithDictionary(dict);
        }

        private Dictionary<int, (string Adresstypen, string Infos)> GetAdressIdToAdressTypDictionary()
        {
            // For example, two rows of address 7 with Adresstyp "Bauherr" and "Eigentümer" and
            // Info "A" and null become the entry 7 → ("Bauherr Eigentümer", "A"). Blank and
            // whitespace-only values are dropped before joining.
            return DataTable.AsEnumerable().GroupBy(r => r.Field<int>("#Adresse")).Select(g => new
            {
                Adresse = g.Key,
                Adresstypen = string.Join(" ", g.Select(i => i.Field<string>("Adresstyp")).Where(a => !string.IsNullOrWhiteSpace(a))),
                Infos = string.Join(System.Environment.NewLine, g.Select(i => i.Field<string>("Info")).Where(i => !string.IsNullOrWhiteSpace(i)))
            }).ToDictionary(g => g.Adresse, l => (l.Adresstypen, l.Infos));
        }

        private void FillAdressGroupColumnsWithDictionary(Dictionary<int, (string Adresstypen, string Infos)> dict)
        {
            foreach (DataRow row in DataTable.Rows)
            {
                int adressId = GetAdressId(row);
                // The dictionary is built from these same rows, so every row's address is found,
                // and rows sharing an address receive identical values.
                if (dict.TryGetValue(adressId, out var tuple))
                {
                    SetAdressTypentoRow(row, tuple.Adresstypen);
                    SetAdressInfostoRow(row, tuple.Infos);
                }
            }
        }

        private int GetAdressId(DataRow row)
        {
            return (int)row["#Adresse"];
        }

        private void SetAdressTypentoRow(DataRow row, string adressTypen)
        {
            row["Adresstypen"] = adressTypen;
        }

        private void SetAdressInfostoRow(DataRow row, string infos)
        {
            row["Infos"] = infos;
        }
    }
}
