/*
 * Loads, for a list of order IDs, a table of hours per day alongside invoice totals, and derives a
 * date range from the loaded rows. Load builds the query with GetSelect, clears the table and
 * refills it. MinimumDate and MaxmimumDate read that table on every access, so they reflect the
 * latest Load. Hour rows carry a duration with a Betrag of 0, and invoice rows carry an amount
 * with a Dauer of 0, so one table holds both measures.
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
    internal class Stunden
    {
        private readonly IDbConnector connector;
        public bool AbschnitteZusammenfassen
        {
            get;
            set;
        }

        /// <summary>
        /// With no rows loaded, the range is built around the current time: now minus 24 hours here
        /// and now plus 24 hours in MaxmimumDate. With rows loaded, the value comes from
        /// GetMinimumDate.
        /// </summary>
        public DateTime MinimumDate
        {
            get
            {
                if (table.Rows.Count > 0)
                {
                    return GetMinimumDate();
                }

                return DateTime.Now.Add(new TimeSpan(-24, 0, 0));
            }
        }

        public DateTime MaxmimumDate
        {
            get
            {
                if (table.Rows.Count > 0)
                {
                    return GetMaximumDate();
                }

                return DateTime.Now.Add(new TimeSpan(+24, 0, 0));
            }
        }

        public object DataSource => table;

        private readonly DataTable table = new DataTable();

        /// <summary>
        /// Dauer is signed per group. If a day has 3 billed and 2 unbilled hours under the same
        /// label, the table gets +3 and -2, while DauerAbs shows 3 and 2. The CASE with labels {1}
        /// and {2} is repeated in GROUP BY so that the selected expression matches a grouped one;
        /// the single string.Format fills both places with the same text.
        /// </summary>
        private readonly string select = @"
		SELECT gbtagezeile.Datum, 
				CASE WHEN aussen=1 THEN '{1}' ELSE '{2}' END Name,
				SUM(CASE WHEN abgerechnet=1 THEN Soll#Dauer ELSE -Soll#Dauer END) Dauer,
				SUM(Soll#Dauer) DauerAbs,
				CASE WHEN abgerechnet=1 THEN '{3}' ELSE '{4}' END abgerechnet, 
				cast (0 as decimal) Betrag, 
				'Stunden' Typ, 
				gbtagezeile.#Auftrag		 		
		from gbtagezeile
		/* VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden */
		join GBTätigkeitsart on GBTätigkeitsart.ID= GBTagezeile.#Tätigkeitsart AND GBTätigkeitsart.Info = 0
		{0}
		group by gbtagezeile.Datum, CASE WHEN aussen=1 THEN '{1}' ELSE '{2}' END , GBTagezeile.abgerechnet , #Auftrag
		
		union all
		
		SELECT GBRechnung.Datum, 
				cast(GBRechnung.Nummer as varchar(20)) ,
				0,
				0,
				NULL,
				sum(GBBuchung.Betrag) Betrag, 
				'Rechnung' Typ,
				GBRechnung.#Auftrag
		FROM GBRechnung
		join gbbuchung ON gbbuchung.#rechnung = gbrechnung.ID and #Buchungsart % 100 != 3 AND #Buchungsart > 0
		{0}
		
		group by GBRechnung.Datum, GBRechnung.Nummer, #Auftrag
		";

        public Stunden(IDbConnector connector)
        {
            this.connector = connector;
        }

        public void Load(string auftragsIds)
        {
            string select = GetSelect(auftragsIds);
            // Clear keeps the columns, so rows from an earlier ID list do not remain in the table
            // alongside the new ones.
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

            string completeSelect = string.Join(string.Empty, joinSelect, whereSelect, abschnittsSelect);
            return string.Format(
                string.Format(select, completeSelect, ml.ml_string(950, "Außendienst"), ml.ml_string(949, "Innendienst"),
                    ml.ml_string(1620, "abgerechnet"), ml.ml_string(5765, "nicht abgerechnet")), completeSelect);
        }

        private static string ToIdList(string ids)
        {
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            return string.Join(",", ids.Split(',').Select(id => id.Trim()).Where(id => long.TryParse(id, out _)));
        }

        private DateTime GetMinimumDate()
        {
            DateTime minimum;
            // ExistSeveralRows counts distinct dates. If every row has the same date D, the
            // minimum becomes D minus one day and the maximum D plus one day, so the range never
            // has zero width.
            if (ExistSeveralRows())
            {
                minimum = (DateTime)table.Select(string.Empty, "Datum asc")[0]["Datum"];
            }
            else
            {
                minimum = ((DateTime)table.Rows[0]["Datum"]).Add(new TimeSpan(-24, 0, 0));
            }
            return minimum;
        }

        private DateTime GetMaximumDate()
        {
            DateTime minimum;
            if (ExistSeveralRows())
            {
                minimum = (DateTime)table.Select(string.Empty, "Datum desc")[0]["Datum"];
            }
            else
            {
                minimum = ((DateTime)table.Rows[0]["Datum"]).Add(new TimeSpan(+24, 0, 0));
            }
            return minimum;
        }

        /// <summary>
        /// Counts distinct Datum values, not rows: five rows on the same day give 1, so this
        /// returns false.
        /// </summary>
        private bool ExistSeveralRows()
        {
            return table.Select().GroupBy(o => o["Datum"]).Count() > 1;
        }
    }
}
