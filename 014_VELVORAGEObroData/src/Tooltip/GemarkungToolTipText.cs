/*
 * Builds a tooltip for a Gemarkung from its link row. It shows the name, then each present
 * administrative level from Gemeinde up to Land, then the key.
 */
using System;
using System.Data;
using System.Text;

using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Tooltip
{
    public class GemarkungToolTipText : IToolTipText
    {
        private readonly IDbConnector connector;

        public GemarkungToolTipText(IDbConnector connector)
        {
            this.connector = connector;
        }

        public string GetText(object id)
        {
            // Several link rows may exist for one Gemarkung. Only the first row returned is used.
            var statement = $@"
SELECT GBGemarkung.Name, GBGemarkung.Schlüssel, GBGemarkungsLand.Name LandName, GBGemarkungsBezirk.Name BezirkName, GBGemarkungsKreis.Name KreisName, GBGemarkungsGemeinde.Name GemeindeName
FROM GBGemarkungsLinks
LEFT JOIN GBGemarkung ON GBGemarkung.ID = GBGemarkungsLinks.#Gemarkung
LEFT JOIN GBGemarkungsLand ON GBGemarkungsLand.ID = GBGemarkungsLinks.#GemarkungsLand
LEFT JOIN GBGemarkungsBezirk ON GBGemarkungsBezirk.ID = GBGemarkungsLinks.#GemarkungsBezirk
LEFT JOIN GBGemarkungsKreis ON GBGemarkungsKreis.ID = GBGemarkungsLinks.#GemarkungsKreis
LEFT JOIN GBGemarkungsGemeinde ON GBGemarkungsGemeinde.ID = GBGemarkungsLinks.#GemarkungsGemeinde
WHERE #Gemarkung={id}";

            // Stays null when no link row exists, and that null is returned.
            string text = null;
            StringBuilder sb = new StringBuilder();
            using (var table = new DataTable())
            {
                using (var adapter = connector.CreateDataAdapter(statement))
                {
                    adapter.Fill(table);
                }

                if (table.Rows.Count > 0)
                {
                    var row = table.Rows[0];
                    sb.Append("Gemarkung:\t");
                    // DataRow lookup falls back to a case-insensitive match, so "name" finds the
                    // Name column.
                    sb.Append(row["name"]);
                    sb.Append(Environment.NewLine);
                    // Levels with no joined row come back as DBNull and fail the string test, so
                    // their lines are left out.
                    if (row["GemeindeName"] is string)
                    {
                        sb.Append("Gemeinde:\t");
                        sb.Append(row["GemeindeName"]);
                        sb.Append(Environment.NewLine);
                    }

                    if (row["KreisName"] is string)
                    {
                        sb.Append("Kreis:\t");
                        sb.Append(row["KreisName"]);
                        sb.Append(Environment.NewLine);
                    }
                    if (row["BezirkName"] is string)
                    {
                        sb.Append("Bezirk:\t");
                        sb.Append(row["BezirkName"]);
                        sb.Append(Environment.NewLine);
                    }
                    if (row["LandName"] is string)
                    {
                        sb.Append("Land:\t");
                        sb.Append(row["LandName"]);
                        sb.Append(Environment.NewLine);
                    }
                    // The key is appended last, without a trailing line break.
                    sb.Append("Schlüssel:\t");
                    sb.Append(row["Schlüssel"]);

                    text = sb.ToString();
                }
            }
            return text;
        }
    }
}
