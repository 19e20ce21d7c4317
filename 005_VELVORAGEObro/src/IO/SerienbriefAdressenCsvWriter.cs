/*
 * Rewrites the address columns of every loaded row with the parts of one formatted address string
 * per row, then has the repository export the table as CSV to the given path.
 */
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Serienbriefe;
using System.Linq;

namespace VELVORA.GEObüro.IO
{
    public class SerienbriefAdressenCsvWriter : ISerienbriefAdressenCsvWriter
    {
        private ISerienbriefRepository repository;

        public SerienbriefAdressenCsvWriter(ISerienbriefRepository repository)
        {
            this.repository = repository;
        }

        public void WriteTo(string path)
        {
            repository.SetHeaderText("Strasse", "Strasse");
            var format = "$PF%+t\\%+1n\\%+2n\\%3n\\%4n\\%5n\\%s\\%o\\%r";

            foreach (var row in repository.Table.Rows.Cast<System.Data.DataRow>())
            {
                var fields = "Anrede Name1 Name2 Name3 Name4 Name5 Strasse Ort Briefanrede".Split(' ');
                foreach (var field in fields)
                {
                    // Setting MaxLength to -1 removes the column's length limit, so the formatted
                    // texts can be stored even when they are longer than the original limit.
                    repository.Table.Columns[field].MaxLength = -1;
                }
                // The format has nine backslash-separated segments. The result is split on the
                // backslash and assigned by position to the nine names in fields, so both lists
                // must stay in the same order.
                var values = global::VELVORA.GEObüro.Data.RTF.Symbols.Adresse.AdresseFormat(row, format).Split('\\');
                int i = 0;
                foreach (var field in fields)
                {
                    row[field] = values[i++];
                }
            }
            repository.ExportCsvTo(path);
        }
    }
}
