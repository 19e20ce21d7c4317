/*
 * Loads the Ansatz rows through the base repository and, separately, the article-master XML rows
 * for the ids in AnsatzIds into ArtikelstammDataTable. The Get methods and ParseArtikelstamm turn
 * that table into typed positions through ArtikelstammXmlParser, and
 * GetGesamtSummenAnteileByAnsatz groups share lists by Ansatz. The required order is: set
 * AnsatzIds, call LoadArtikelstammDataTable, then read. Reading first works on an empty table or
 * on rows from an earlier load. LoadKostenträgerMapping does not use the table; it queries by the
 * same ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Model;
using VELVORA.AuftragsexportSN.Model.PortalSn;
using VELVORA.AuftragsexportSNExport.BL;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Repositories
{
	public class AnsatzRepository : DataRowItemRepository<Ansatz, IAnsatz>
	{
		private readonly ArtikelstammXmlParser artikelstammXmlParser;
		private readonly KostenträgerMappingRepository kostenträgerMappingRepository;
		/// <summary>
		/// Starts as an empty list, so HasAnsatzIds is false until ids are assigned.
		/// </summary>
		private IList<int> ansatzIds = new List<int>();

		private const string AbrechnungsmoduleName = "SN23";
		private const string GesamtSummenBerechnungElementName = "GesamtSummenBerechnung";

		public IList<int> AnsatzIds
		{
			get { return ansatzIds; }
			set
			{
				// The static object.Equals compares these lists by reference. Assigning a new list
				// with the same contents still raises the notification, while changing the current
				// list in place raises none.
				if (Equals(ansatzIds, value))
					return;
				ansatzIds = value;
				OnPropertyChanged(nameof(AnsatzIds));
			}
		}

		public AnsatzRepository(
			IDbConnector connector,
			AnsatzQuery query,
			ArtikelstammXmlParser artikelstammXmlParser,
			KostenträgerMappingRepository kostenträgerMappingRepository)
			: base(connector, query)
		{
			this.artikelstammXmlParser = artikelstammXmlParser;
			this.kostenträgerMappingRepository = kostenträgerMappingRepository;
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();
			// Clears the read-only flag on the first column once the base load has run, so values
			// in that column can be written afterwards.
			DataTable.Columns[0].ReadOnly = false;
		}

		public DataTable ArtikelstammDataTable { get; } = new DataTable();

		public void LoadArtikelstammDataTable()
		{
			// Clearing first means a call with no ids leaves an empty table rather than rows from
			// the previous load.
			ClearArtikelstammDataTable();

			TryToLoadArtikelstamDataTable();
		}

		private void TryToLoadArtikelstamDataTable()
		{
			// Without this guard an empty list would produce the invalid SQL fragment IN ().
			if (!HasAnsatzIds())
				return;

			var query = CreateLoadArtikelstammQuery();

			FillArtikelstammDataTable(query);
		}

		private string CreateLoadArtikelstammQuery()
		{
			// For example, ids [3, 7] give "3,7", which the query inserts as IN (3,7).
			var ids = string.Join(",", AnsatzIds);

			// Each result row carries AnsatzId, Aufteilungsart and XmlDaten. Aufteilungsart is
			// read from the Konfig XML and falls back to 'Gesamt'. Rows are kept only when the
			// module class name contains SN23 or the article master has the fixed GUID.
			return $@"
SELECT
	[GBRechnungsdatenArtikelstamm].#Rechnungsdaten AnsatzId,
	Coalesce(GBRechnungsdaten.Konfig.value('(/AnsatzKonfigurationen/Aufteilungsart/text())[1]', 'nvarchar(50)'),'Gesamt') AS Aufteilungsart,
	[XmlDaten]
FROM [GBRechnungsdatenArtikelstamm]
JOIN GBRechnungsdaten ON GBRechnungsdaten.ID=[GBRechnungsdatenArtikelstamm].#Rechnungsdaten
JOIN GBArtikelstamm ON GBArtikelstamm.ID=[GBRechnungsdatenArtikelstamm].#Artikelstamm
JOIN GBRechnungsmodul ON GBRechnungsmodul.ID=GBArtikelstamm.#Rechnungsmodul
WHERE [#Rechnungsdaten] IN ({ids})
AND
(GBRechnungsmodul._Klassenname like '%{AbrechnungsmoduleName}%'
OR GBArtikelstamm.GUID = '9d860ba8-8704-4e62-882f-7da1ee534a7b')";
		}

		private bool HasAnsatzIds()
		{
			return AnsatzIds != null && AnsatzIds.Any();
		}

		private void ClearArtikelstammDataTable()
		{
			ArtikelstammDataTable.Clear();
		}

		private void FillArtikelstammDataTable(string selectXmlDatenQuery)
		{
			// Fill adds rows to what the table already holds, so it depends on the earlier Clear.
			using (var adapter = connector.CreateDataAdapter(selectXmlDatenQuery))
				adapter.Fill(ArtikelstammDataTable);
		}

		public IEnumerable<T> ParseArtikelstamm<T>(string rootElementName, Func<System.Xml.Linq.XElement, DataRow, T> map)
			where T : class
		{
			// The map delegate receives each matching XML element together with its source row, so
			// mappers can read AnsatzId or Aufteilungsart.
			return artikelstammXmlParser.Parse(ArtikelstammDataTable, rootElementName, map);
		}

		public IEnumerable<GebaeudePosition3> GetAnsatzGebäude()
		{
			return ParseArtikelstamm("Position_3Gebäude",
				(e, dataRow) => GebaeudePosition3.FromXml(e, dataRow));
		}

		public IEnumerable<AbmarkungPosition6> GetAnsatzAbmarkungPositionen()
		{
			return ParseArtikelstamm("Position_6",
				(e, dataRow) => AbmarkungPosition6.FromPosition6(e, dataRow))
				.SelectMany(e => e);
		}

		public IEnumerable<GrenzwiederherstellungPosition4> GetAnsatzGrenzwiederherstellungPositionen()
		{
			return ParseArtikelstamm("Position_4",
				(e, dataRow) => GrenzwiederherstellungPosition4.FromXml(e, dataRow));
		}

		public IEnumerable<SicherungGrenzmarkenPosition82> GetAnsatzSicherungGrenzmarkenPositionen()
		{
			return ParseArtikelstamm("Position_8_2",
				(e, dataRow) => SicherungGrenzmarkenPosition82.FromXml(e, dataRow));
		}

		public IEnumerable<LanggestreckteAnlage> GetAnsatzLanggestreckteAnlagen()
		{
			return ParseArtikelstamm("LanggestreckteAnlage",
				(e, dataRow) => LanggestreckteAnlage.FromXml(e, dataRow));
		}

		public IEnumerable<KatastervermessungFlurstueckPosition87> GetAnsatzKatastervermessungFlurstuecke()
		{
			return ParseArtikelstamm("Flurstück", (e, r) => KatastervermessungFlurstueckPosition87.FromXml(e, r));
		}

		public IEnumerable<FlurstuecksBildungPosition2b> GetAnsatzFlurstuecksBildung()
		{
			// Uses the same "Flurstück" root as GetAnsatzKatastervermessungFlurstuecke but maps
			// each element to a different type.
			return ParseArtikelstamm("Flurstück", (e, r) => FlurstuecksBildungPosition2b.FromXml(e, r));
		}

		public IEnumerable<SonderungPosition7Item> GetAnsatzSonderungen()
		{
			return ParseArtikelstamm("Position_7Item", (e, r) => SonderungPosition7Item.FromXml(e, r));
		}

		public Dictionary<int, Dictionary<int, List<int>>> LoadKostenträgerMapping()
		{
			// Returns null, not an empty dictionary, when AnsatzIds is null or empty.
			return kostenträgerMappingRepository.LoadMapping(AnsatzIds);
		}

		public Dictionary<int, List<Anteil>> GetGesamtSummenAnteileByAnsatz()
		{
			// Elements for which ParseAnteileFromDescendants returns null are skipped. Shares from
			// several elements of the same Ansatz are concatenated in table order. For example,
			// two elements for Ansatz 5 with 2 and 3 shares give key 5 a list of 5 shares.
			var gesamtSummenElement = FindGesamtSummenBerechnungElements();

			return CreateAnsatzToAnteileMapping(gesamtSummenElement);
		}

		private Dictionary<int, List<Anteil>> CreateAnsatzToAnteileMapping(IEnumerable<(System.Xml.Linq.XElement, DataRow)> gesamtSummenElement)
		{
			Dictionary<int, List<Anteil>> anteileByAnsatz = new Dictionary<int, List<Anteil>>();

			ExtractAndAppendAnteile(gesamtSummenElement, anteileByAnsatz);
			return anteileByAnsatz;
		}

		private void ExtractAndAppendAnteile(IEnumerable<(System.Xml.Linq.XElement element, DataRow row)> gesamtSummenElement,
			Dictionary<int, List<Anteil>> anteileByAnsatz)
		{
			foreach (var (element, row) in gesamtSummenElement)
			{
				var anteile = Anteil.ParseAnteileFromDescendants(element);
				if (anteile == null)
					continue;

				AppendAnteileToAnsatz(anteileByAnsatz, row, anteile);
			}
		}

		private void AppendAnteileToAnsatz(Dictionary<int, List<Anteil>> dictionary, DataRow row, List<Anteil> anteile)
		{
			// The unboxing cast needs an int in AnsatzId; any other value, including DBNull,
			// throws InvalidCastException.
			var ansatzId = (int)row["AnsatzId"];
			if (!TryGetAnteileForAnsatz(dictionary, ansatzId, out var list))
				list = InitializeAnsatzAnteile(dictionary, ansatzId);

			list.AddRange(anteile);
		}

		private List<Anteil> InitializeAnsatzAnteile(Dictionary<int, List<Anteil>> dictionary, int ansatzId)
		{
			List<Anteil> list = new List<Anteil>();
			dictionary.Add(ansatzId, list);
			return list;
		}

		private bool TryGetAnteileForAnsatz(Dictionary<int, List<Anteil>> dictionary, int ansatzId, out List<Anteil> list)
		{
			return dictionary.TryGetValue(ansatzId, out list);
		}

		private IEnumerable<(System.Xml.Linq.XElement, DataRow)> FindGesamtSummenBerechnungElements()
		{
			return artikelstammXmlParser.FindRootElements(ArtikelstammDataTable, GesamtSummenBerechnungElementName);
		}
	}
}
