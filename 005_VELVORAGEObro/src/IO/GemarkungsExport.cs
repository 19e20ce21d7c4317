/*
 * Fills a DataSet with all location-hierarchy rows and linked address rows that belong to one land
 * ID. The hierarchy runs from GemarkungsLand down to Gemarkung, and each level brings its
 * GB<level> table and its GB<level>Adresse table. One adapter is reused throughout: AddToDataSet
 * swaps the select text and fills a DataSet table named after the source table. Levels with a
 * links table filter through it, while Land and Bezirk filter directly. GBAdresse and
 * GBAdresseKommunikation are then reached through the links between Gemarkung and address.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.IO
{
	internal class GemarkungsExport
	{
		private readonly int landId;
		private readonly DataSet dataSet;

		public GemarkungsExport(int landId, DataSet dataSet)
		{
			this.landId = landId;
			this.dataSet = dataSet;
		}

		public void Process()
		{
			// The empty command text is a placeholder; AddToDataSet replaces it before every Fill.
			using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(""))
			{
				CreateGemarkungsTables(da, dataSet);
				CreateAdressenTables(da, dataSet);
			}
		}

		private void CreateAdressenTables(OleDbDataAdapter da, DataSet data)
		{
			AddAdresseToDataSet(da, data, "GBAdresse", "ID");
			// GBAdresse is matched on its ID column, while GBAdresseKommunikation is matched on
			// its #Adresse column.
			AddAdresseToDataSet(da, data, "GBAdresseKommunikation", "#Adresse");
		}

		private void AddAdresseToDataSet(OleDbDataAdapter da, DataSet data, string tableName, string columnName)
		{
			// DISTINCT collapses an address linked to several Gemarkungen of the same land to one
			// row, so its data is not loaded more than once.
			string sql = string.Format(@"
SELECT {0}.* 
FROM {0} 
join (Select distinct GBLinkGemarkungAdresse.#Adresse,GBGemarkungsLinks.#GemarkungsLand FROM 
GBLinkGemarkungAdresse 
join GBGemarkungsLinks ON GBGemarkungsLinks.#Gemarkung=GBLinkGemarkungAdresse.#Gemarkung) a 
ON a.#Adresse={0}.{1}
WHERE a.#GemarkungsLand = {2}",
tableName, columnName, landId);

			AddToDataSet(da, data, sql, tableName);
		}

		private void CreateGemarkungsTables(OleDbDataAdapter da, DataSet data)
		{
			CreateGemarkungsTables(da, data, "GemarkungsLand");
			CreateGemarkungsTables(da, data, "GemarkungsBezirk");
			CreateGemarkungsTables(da, data, "GemarkungsKreis");
			CreateGemarkungsTables(da, data, "GemarkungsGemeinde");
			CreateGemarkungsTables(da, data, "Gemarkung");
		}

		private string GetLinkName(string tableName)
		{
			string result = null;

			// GemarkungsLand and GemarkungsBezirk return null and filter directly; for example
			// GemarkungsKreis maps to GBGemarkungsKreisLinks, and Gemarkung maps to
			// GBGemarkungsLinks.
			switch (tableName)
			{
				case "GemarkungsKreis":
				case "GemarkungsGemeinde":
					result = $"GB{tableName}Links";
					break;
				case "Gemarkung":
					result = "GBGemarkungsLinks";
					break;
			}

			return result;
		}

		private void AddToDataSet(OleDbDataAdapter da, DataSet ds, string select, string tableName)
		{
			da.SelectCommand.CommandText = select;
			// Fill adds rows to an existing DataSet table with that name, and each name is used
			// only once per Process.
			da.Fill(ds, tableName);
		}

		private void CreateGemarkungsTables(OleDbDataAdapter da, DataSet ds, string tableName)
		{
			string sql;

			string select = CreateSelect(tableName);

			AddToDataSet(da, ds, select, "GB" + tableName);

			sql = $@"
SELECT GB{tableName}Adresse.*
FROM GB{tableName}Adresse
join ({select}) a ON a.ID=GB{tableName}Adresse.#{tableName};
";
			AddToDataSet(da, ds, sql, $"GB{tableName}Adresse");
		}

		private string CreateSelect(string tableName)
		{
			string linkName = GetLinkName(tableName);
			string result;
			if (linkName == null)
			{
				result = @"
SELECT GB{0}.* 
FROM GB{0} 
WHERE {1}={2}";
				// The comparison is case-sensitive: GemarkungsLand filters on its own ID, and
				// GemarkungsBezirk filters on its #GemarkungsLand column.
				string column = string.Compare(tableName, "GemarkungsLand", false) == 0 ? "ID" : "#GemarkungsLand";
				result = string.Format(result, tableName, column, landId);
			}
			else
			{
				// For GemarkungsGemeinde and land 3 this gives a join of GBGemarkungsGemeinde with
				// GBGemarkungsGemeindeLinks on ID = #GemarkungsGemeinde, filtered by
				// #GemarkungsLand=3.
				result = @"
SELECT GB{0}.* 
FROM GB{0} 
join {1} on GB{0}.ID = {1}.#{0}
WHERE {1}.#GemarkungsLand=" + landId;
				result = string.Format(result, tableName, linkName);
			}

			return result;
		}
	}
}
