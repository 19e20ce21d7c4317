/*
 * Builds a multi-line tooltip for a Gemarkung from its link record: the name, then Gemeinde,
 * Kreis, Bezirk and Land where each exists, then the Schlüssel. Returns null when the Gemarkung
 * has no row in GBGemarkungsLinks.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Data;
using System.Text;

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
			// The query starts from GBGemarkungsLinks, so a Gemarkung without a link row yields
			// nothing. When it has several links, only the first row is shown.
			var sql =
$@"
SELECT GBGemarkung.Name, GBGemarkung.Schlüssel, GBGemarkungsLand.Name LandName, GBGemarkungsBezirk.Name BezirkName, GBGemarkungsKreis.Name KreisName, GBGemarkungsGemeinde.Name GemeindeName
FROM GBGemarkungsLinks
LEFT JOIN GBGemarkung ON GBGemarkung.ID = GBGemarkungsLinks.#Gemarkung
LEFT JOIN GBGemarkungsLand ON GBGemarkungsLand.ID = GBGemarkungsLinks.#GemarkungsLand
LEFT JOIN GBGemarkungsBezirk ON GBGemarkungsBezirk.ID = GBGemarkungsLinks.#GemarkungsBezirk
LEFT JOIN GBGemarkungsKreis ON GBGemarkungsKreis.ID = GBGemarkungsLinks.#GemarkungsKreis
LEFT JOIN GBGemarkungsGemeinde ON GBGemarkungsGemeinde.ID = GBGemarkungsLinks.#GemarkungsGemeinde
WHERE #Gemarkung={id}";

			string tooltext = null;

			var builder = new StringBuilder();
			using (var table = new DataTable())
			using (var adapter = connector.CreateDataAdapter(sql))
			{
				adapter.Fill(table);

				if (table.Rows.Count > 0)
				{
					DataRow row = table.Rows[0];
					//Gemarkungsname
					builder.Append("Gemarkung:\t");
					// The name is written unconditionally; DBNull appends as empty text.
					builder.Append(row["name"]);
					builder.Append(System.Environment.NewLine);

					// The string test skips the DBNull produced by a left join without a match, so
					// each of these lines appears only when its value exists. They run from the
					// smallest unit to the largest.
					if (row["GemeindeName"] is string)
					{
						builder.Append("Gemeinde:\t");
						builder.Append(row["GemeindeName"]);
						builder.Append(System.Environment.NewLine);
					}
					//Kreis
					if (row["KreisName"] is string)
					{
						builder.Append("Kreis:\t");
						builder.Append(row["KreisName"]);
						builder.Append(System.Environment.NewLine);
					}
					//Bezirk
					if (row["BezirkName"] is string)
					{
						builder.Append("Bezirk:\t");
						builder.Append(row["BezirkName"]);
						builder.Append(System.Environment.NewLine);
					}
					//Land
					if (row["LandName"] is string)
					{
						builder.Append("Land:\t");
						builder.Append(row["LandName"]);
						builder.Append(System.Environment.NewLine);
					}
					//Schluessel
					builder.Append("Schlüssel:\t");
					// The Schlüssel closes the text with no trailing newline.
					builder.Append(row["Schlüssel"]);

					tooltext = builder.ToString();
				}
			}
			return tooltext;
		}
	}

}
