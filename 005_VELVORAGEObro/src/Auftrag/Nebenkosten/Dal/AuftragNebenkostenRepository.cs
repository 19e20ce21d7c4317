/*
 * Loads and stores cost lines through the query registered for the cost view. After loading it
 * sets the date default and the captions of the joined columns. A default-value callback keeps
 * certain columns from receiving defaults. Choosing a cost type sets the column default for the
 * billing type, read from the database.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Auftrag.Nebenkosten.Contracts;
using VELVORA.GEObüro.Contracts;
using System;
using System.Data;

namespace VELVORA.GEObüro.Auftrag.Nebenkosten.Dal
{
	public class AuftragNebenkostenRepository : DataRowItemRepository<AuftragNebenkostenItem, IAuftragNebenkostenItem>
	{
		public AuftragNebenkostenRepository(IDbConnector connector, [KeyFilter(ViewTypes.AuftragNebenkosten)] ISelectQuery query) : base(connector, query)
		{
			AutoDefaultValues = true;
			// The callback returns for each column whether a default may be set in that row.
			SetDefaultValue = SetDefaultValueForColumns;
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();
			// DateTime.Now is taken once after loading, so new rows get the load time, not the
			// time they are created.
			DataTable.Columns["Datum"].DefaultValue = DateTime.Now;
			DataTable.Columns["#Rechnungsdaten"].Caption = "Ansatz";
			DataTable.Columns["#Artikelstamm"].Caption = "Leistung";
		}

		private bool SetDefaultValueForColumns(DataRow row, DataColumn column)
		{
			bool valueCanBeSet;

			switch (column.ColumnName)
			{
				case "#Auftrag":
				case "#Abrechnungsart":
				case "abgerechnet":
					valueCanBeSet = false;
					break;
				case "#Nebenkostenart":
					// The cast throws if the cost type is still DBNull. The billing type found
					// here becomes the default of the whole column for rows added later; the
					// current row's value is not set.
					int nebenkostenart = (int)row["#Nebenkostenart"];
					int abrechnungsart = GetAbrechnungsartFromNebenkostenart(nebenkostenart);
					DataTable.Columns["#Abrechnungsart"].DefaultValue = abrechnungsart;
					valueCanBeSet = false;
					break;
				default:
					valueCanBeSet = true;
					break;
			}

			return valueCanBeSet;
		}

		public int? GetAbrechnungsartFrom(int nebenkostenartId)
		{
			string sql = $@"
SELECT #Abrechnungsart
FROM GBNebenkostenart
where ID={nebenkostenartId}
";
			int? abrechnungsart = connector.ExecuteScalar<int?>(sql);

			return abrechnungsart;
		}

		public decimal GetPreisFromNebenkostenart(int id)
		{
			string sql = $@"
SELECT Preis
FROM GBNebenkostenart
WHERE ID={id}
";
			decimal preis = connector.ExecuteScalar<decimal>(sql);

			return preis;
		}

		public int GetAbrechnungsartFromNebenkostenart(int id)
		{
			string sql = $@"
SELECT ISNULL(g.#Abrechnungsart, n.#Abrechnungsart) #Abrechnungsart
FROM GBNebenkostenart n
LEFT JOIN GBNebenkostengruppe g on n.#Nebenkostengruppe=g.ID
WHERE n.ID={id}
";
			int abrechnungsart = connector.ExecuteScalar<int>(sql);

			return abrechnungsart;
		}
	}
}
