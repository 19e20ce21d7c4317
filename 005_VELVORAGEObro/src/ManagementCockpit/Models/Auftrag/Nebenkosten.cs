/*
 * Loads, for a list of order IDs, one table that holds side-cost entries and invoice totals side
 * by side. Load builds the query with GetSelect, empties the table and refills it through an
 * adapter from the connector. DataSource returns that same table object each time, so holders of
 * it see the rows of the latest Load.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.ML;
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models.Auftrag
{
    internal class Nebenkosten
    {
        private readonly IDbConnector connector;
        public bool AbschnitteZusammenfassen { get; set; }
        public object DataSource => table;
        private DataTable table = new DataTable();

        /// <summary>
        /// Both union branches share one column layout. A side-cost row has a signed Betrag
        /// (positive when abgerechnet=1, negative otherwise), the unsigned BetragAbs and a state
        /// text. An invoice row has its booking sum, a BetragAbs of 0 and a NULL state. Both
        /// branches receive the same join and WHERE text through {0}.
        /// </summary>
        private readonly string select = @"
SELECT GBNebenkosten.Datum,
		gbnebenkostenart.Name,
		CASE WHEN abgerechnet=1 THEN Betrag ELSE -Betrag END Betrag, 
		Betrag BetragAbs,
		CASE WHEN abgerechnet=1 THEN '{1}' ELSE '{2}' END abgerechnet, 
		'Nebenkosten' Typ, 
		gbnebenkosten.#Auftrag
from gbnebenkosten
join gbnebenkostenart ON gbnebenkostenart.ID=gbnebenkosten.#nebenkostenart
{0}

union all

SELECT GBRechnung.Datum, 
	cast(GBRechnung.Nummer as varchar(20)) ,
	sum(GBBuchung.Betrag) Betrag, 
	0,
	NULL,
	'Rechnung' Typ,
	GBRechnung.#Auftrag
FROM GBRechnung
join gbbuchung ON gbbuchung.#rechnung = gbrechnung.ID and #Buchungsart % 100 != 3 AND #Buchungsart > 0
{0}
group by GBRechnung.Datum, GBRechnung.Nummer, #Auftrag
		";

        public Nebenkosten(IDbConnector connector)
        {
            this.connector = connector;
        }

        public void Load(string auftragsIds)
        {
            string select = GetSelect(auftragsIds);
            // Clear drops the old rows but keeps the columns, so repeated loads do not pile up
            // rows from earlier ID lists.
            table.Clear();
            using (OleDbDataAdapter adapter = connector.CreateDataAdapter(select))
            {
                adapter.Fill(table);
            }
        }

        private string GetSelect(string auftragsIds)
        {
            auftragsIds = ToIdList(auftragsIds);
            if (string.IsNullOrEmpty(auftragsIds))
            {
                auftragsIds = "NULL";
            }
            string joinSelect = AbschnitteZusammenfassen ? "join GBAuftrag on GBAuftrag.ID = #Auftrag " : string.Empty;
            string whereSelect = $"WHERE #Auftrag IN ({auftragsIds}) ";
            string abschnittsSelect = AbschnitteZusammenfassen ? $"OR (#Auftrag#Hauptauftrag IN ({auftragsIds}) AND Abschnitt is NOT NULL) " : string.Empty;

            // The join comes before WHERE and the OR clause follows it, for example "join
            // GBAuftrag ... WHERE #Auftrag IN (4) OR (...)".
            string completeSelect = string.Join(string.Empty, joinSelect, whereSelect, abschnittsSelect);
            return string.Format(string.Format(select, completeSelect, ml.ml_string(1620, "abgerechnet"), ml.ml_string(5765, "nicht abgerechnet")), completeSelect);
        }

        private static string ToIdList(string ids)
        {
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            return string.Join(",", ids.Split(',').Select(id => id.Trim()).Where(id => long.TryParse(id, out _)));
        }
    }
}
