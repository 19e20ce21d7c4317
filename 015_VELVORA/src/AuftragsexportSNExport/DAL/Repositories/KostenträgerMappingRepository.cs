/*
 * Builds a per-Ansatz lookup from the KostenträgerItem entries in the Konfig XML. Ids are joined
 * into one SQL query, and its rows fill the nested dictionaries AnsatzId → KostenträgerAdressID →
 * KostenträgerIDs. MapAufteilungsart converts the Aufteilungsart text into the enum.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VELVORA.AuftragsexportSN.Model.PortalSn;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Repositories
{
	public class KostenträgerMappingRepository
	{
		private readonly IDbConnector connector;

		public KostenträgerMappingRepository(IDbConnector connector)
		{
			this.connector = connector;
		}

		public Dictionary<int, Dictionary<int, List<int>>> LoadMapping(IList<int> ansatzIds)
		{
			// Callers receive null for a null or empty id list and must handle it apart from an
			// empty mapping.
			if (ansatzIds is null || ansatzIds.Count <= 0)
				return null;

			return LoadMappingFromDatabase(ansatzIds);
		}

		private Dictionary<int, Dictionary<int, List<int>>> LoadMappingFromDatabase(IList<int> ansatzIds)
		{
			var ids = JoinAnsatzIds(ansatzIds);
			var query = CreateMappingQuery(ids);
			var table = LoadDataTable(query);

			return FillMapping(table);
		}

		private string JoinAnsatzIds(IList<int> ansatzIds)
		{
			return string.Join(",", ansatzIds);
		}

		private DataTable LoadDataTable(string query)
		{
			var table = new DataTable();
			using (var adapter = connector.CreateDataAdapter(query))
				adapter.Fill(table);
			return table;
		}

		private string CreateMappingQuery(string ids)
		{
			// CROSS APPLY yields one row per KostenträgerItem. An Ansatz without items yields no
			// rows and is missing from the mapping.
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
			Dictionary<int, Dictionary<int, List<int>>> mapping = new();
			BuildMappingFromRows(table, mapping);
			return mapping;
		}

		/// <summary>
		/// Rows (5,10,100), (5,11,100), (5,12,200) give {5: {100: [10,11], 200: [12]}}. A repeated
		/// id for the same address is added twice.
		/// </summary>
		private void BuildMappingFromRows(DataTable table, Dictionary<int, Dictionary<int, List<int>>> mapping)
		{
			foreach (DataRow row in table.Rows)
			{
				var ansatzId = (int)row["AnsatzId"];
				// A missing KostenträgerID or KostenträgerAdressID element comes back as DBNull,
				// and the int cast then throws.
				var kostenträgerId = (int)row["KostenträgerID"];
				var adressID = (int)row["KostenträgerAdressID"];

				var kostenträgerMapping = GetKostenträgerMapping(mapping, ansatzId); 
				GetKostenträgerIds(kostenträgerMapping, adressID).Add(kostenträgerId);
			}
		}

		private List<int> GetKostenträgerIds(Dictionary<int, List<int>> kostenträgerMapping, int adressID)
		{
			if (!kostenträgerMapping.TryGetValue(adressID, out var ids))
				ids = InitializeKostenträgerIds(kostenträgerMapping, adressID);
			return ids;
		}

		private List<int> InitializeKostenträgerIds(Dictionary<int, List<int>> kostenträgerMapping, int adressID)
		{
			List<int> ids = new();
			kostenträgerMapping[adressID] = ids;
			return ids;
		}

		private Dictionary<int, List<int>> GetKostenträgerMapping(
			Dictionary<int, Dictionary<int, List<int>>> mapping,
			int ansatzId)
		{
			if (!mapping.TryGetValue(ansatzId, out var kostenträgerMapping))
				kostenträgerMapping = CreateKostenträgerMapping(mapping, ansatzId);
			return kostenträgerMapping;
		}

		private Dictionary<int, List<int>> CreateKostenträgerMapping(
			Dictionary<int, Dictionary<int, List<int>>> mapping,
			int ansatzId)
		{
			Dictionary<int, List<int>> kostenträgerMapping = new();
			mapping[ansatzId] = kostenträgerMapping;
			return kostenträgerMapping;
		}

		public static Aufteilungsart MapAufteilungsart(string value)
		{
			// Any other text, including null, maps to Gesamt. This matches the 'Gesamt' fallback
			// in the Artikelstamm query.
			switch (value)
			{
				case "Einzeln":
					return Aufteilungsart.Einzeln;
				case "Keine":
					return Aufteilungsart.Keine;
				default:
					return Aufteilungsart.Gesamt;
			}
		}
	}
}
