using VELVORA.AuftragsexportSN.Model.PortalSn;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.AuftragsexportSN.Data
{
	public class KostenträgerMappingRepository
	{
		private readonly IDbConnector connector;

		public KostenträgerMappingRepository(IDbConnector connector)
		{
			this.connector = connector;
		}

		/// <summary>
		/// Lädt für alle übergebenen Ansatz-Ids die Kostenträger-Zuordnung
		/// (KostenträgerID + KostenträgerAdressID) aus der Datenbank.
		/// Dabei wird das Feld <c>Konfig</c> der Tabelle <c>GBRechnungsdaten</c> über
		/// <c>CROSS APPLY</c> auf die Knoten
		/// <c>/AnsatzKonfigurationen/KostenträgerItems/KostenträgerItem</c> zugegriffen
		/// und die einzelnen Knotenwerte direkt im SQL in Spalten extrahiert.
		///
		/// <para>
		/// Resultattabelle mit den Spalten:
		/// <list type="bullet">
		///   <item><description><c>AnsatzId</c></description></item>
		///   <item><description><c>KostenträgerID</c></description></item>
		///   <item><description><c>KostenträgerAdressID</c></description></item>
		/// </list>
		/// </para>
		/// </summary>
		/// <param name="ansatzIds">
		/// Die IDs aus der Tabelle <c>GBRechnungsdaten</c>, für die das Mapping
		/// (Kostenträger &lt;-&gt; Kostenträger-Adresse) benötigt wird.
		/// </param>
		/// <returns>
		/// Ein verschachteltes Dictionary mit folgender Zuordnung:
		/// <para>
		/// <c>Key</c> = AnsatzId<br/>
		/// <c>Value</c> = Dictionary&lt;KostenträgerAdressID, List&lt;KostenträgerID&gt;&gt;
		/// </para>
		/// Das heißt, pro Ansatz gibt es für jede Kostenträger-Adresse eine Liste aller
		/// verknüpften Kostenträgernummern.
		/// </returns>
		public Dictionary<int, Dictionary<int, List<int>>> LoadMapping(IList<int> ansatzIds)
		{
			// Null and empty input both give null instead of an empty dictionary, so callers must
			// check for null; this also keeps an empty IN () out of the SQL.
			if (ansatzIds == null)
			{
				return null;
			}

			if (ansatzIds.Count <= 0)
			{
				return null;
			}

			return LoadMappingFromDatabase(ansatzIds);
		}

		private Dictionary<int, Dictionary<int, List<int>>> LoadMappingFromDatabase(IList<int> ansatzIds)
		{
			string ids = JoinAnsatzIds(ansatzIds);
			string query = CreateMappingQuery(ids);
			DataTable table = LoadDataTable(query);

			return FillMapping(table);
		}

		private string JoinAnsatzIds(IList<int> ansatzIds)
		{
			// The ids are ints, so joining them into the IN list cannot break the SQL; e.g. 3, 7
			// becomes 3,7.
			return string.Join(",", ansatzIds);
		}

		private DataTable LoadDataTable(string query)
		{
			DataTable table = new DataTable();

			using (OleDbDataAdapter adapter = connector.CreateDataAdapter(query))
			{
				adapter.Fill(table);
			}

			return table;
		}

		private string CreateMappingQuery(string ids)
		{
			// Konfig is shredded to one row per KostenträgerItem node; an Ansatz with no items
			// yields no rows and so does not appear in the result.
			return $@"
SELECT
		g.ID AnsatzId,
    ki.value('(KostenträgerID/text())[1]', 'int') AS KostenträgerID,
    ki.value('(KostenträgerAdressID/text())[1]', 'int') AS KostenträgerAdressID
FROM dbo.GBRechnungsdaten g
CROSS APPLY g.Konfig.nodes(
    '/AnsatzKonfigurationen/KostenträgerItems/KostenträgerItem'
) AS x(ki)
WHERE g.ID IN ({ids})";
		}

		private Dictionary<int, Dictionary<int, List<int>>> FillMapping(DataTable table)
		{
			Dictionary<int, Dictionary<int, List<int>>> result = new Dictionary<int, Dictionary<int, List<int>>>();

			foreach (DataRow row in table.Rows)
			{
				// The casts assume non-null int columns; an item missing KostenträgerID or
				// KostenträgerAdressID yields DBNull and the cast throws.
				int ansatzId = (int)row["AnsatzId"];
				if (!result.TryGetValue(ansatzId, out Dictionary<int, List<int>> byAdresse))
				{
					byAdresse = new Dictionary<int, List<int>>();
					result[ansatzId] = byAdresse;
				}

				int kostenträgerId = (int)row["KostenträgerID"];
				int kostenträgerAdressId = (int)row["KostenträgerAdressID"];

				if (!byAdresse.TryGetValue(kostenträgerAdressId, out List<int> list))
				{
					list = new List<int>();
					byAdresse[kostenträgerAdressId] = list;
				}

				// Duplicates are kept, so the same Kostenträger listed twice under one address
				// appears twice in the list.
				list.Add(kostenträgerId);
			}

			return result;
		}

		/// <summary>
		/// Only exact, case-sensitive Einzeln or Keine are recognised; anything else, including
		/// null, becomes Gesamt.
		/// </summary>
		public static Aufteilungsart MapAufteilungsart(string value)
		{
			switch (value)
			{
				case nameof(Aufteilungsart.Einzeln):
					return Aufteilungsart.Einzeln;
				case nameof(Aufteilungsart.Keine):
					return Aufteilungsart.Keine;
				default:
					return Aufteilungsart.Gesamt;
			}
		}
	}
}
