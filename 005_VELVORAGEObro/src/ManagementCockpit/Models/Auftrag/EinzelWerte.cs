/*
 * Computes single aggregate figures for a comma-separated list of order IDs: the invoice count,
 * net and gross invoiced amounts, a sum over all bookings, billed side costs and billed hours.
 * Each public getter takes one SQL template and passes it to FormatForAuftrag, which cleans the ID
 * list and appends an optional join and a WHERE clause. The getter then runs the query through
 * GetValue as a scalar on the connector. AbschnitteZusammenfassen is read on every call, so
 * changing it affects the next query. Every template wraps its aggregate in ISNULL, so a query
 * that matches nothing yields 0 instead of DBNull.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models.Auftrag
{
    internal class EinzelWerte
    {
        private readonly IDbConnector connector;

        /// <summary>
        /// When true, each query also joins GBAuftrag and additionally matches rows whose
        /// #Auftrag#Hauptauftrag is in the list and whose Abschnitt is not null.
        /// </summary>
        public bool AbschnitteZusammenfassen { get; set; }

        private readonly string selectAnzahlRechnungen = @"
Select ISNull(Count(GBRechnung.ID),0) Anzahl 
FROM GBRechnung
		";

        /// <summary>
        /// Sums only bookings whose #Buchungsart is greater than 0 and not equal to 3 modulo 100.
        /// For example, types 3 and 103 are left out, and so are 0 and negative types.
        /// </summary>
        private readonly string selectWertRechnungen = @"
Select ISNULL(Sum(GBBuchung.Betrag),0) Wert 
FROM GBRechnung
join GBBuchung on gbbuchung.#Rechnung = GBRechnung.ID AND #Buchungsart % 100 != 3 AND #Buchungsart > 0
		";

        /// <summary>
        /// Adds the tax share to each booking before summing: a Betrag of 100 with a UStSatz of 19
        /// contributes 100 + 100*19/100 = 119.
        /// </summary>
        private readonly string selectWertRechnungenBrutto = @"
Select ISNULL(Sum(GBBuchung.Betrag+GBBuchung.Betrag*UStSatz/100),0) Wert 
FROM GBRechnung
join GBBuchung on gbbuchung.#Rechnung = GBRechnung.ID AND #Buchungsart % 100 != 3 AND #Buchungsart > 0
		";
        /// <summary>
        /// Unlike the two templates above, this one has no #Buchungsart filter, so bookings of
        /// every type enter the sum.
        /// </summary>
        private readonly string selectWertOffeneRechnungen = @"
Select ISNULL(Sum(GBBuchung.Betrag),0) Wert 
FROM GBRechnung
join GBBuchung on gbbuchung.#Rechnung = GBRechnung.ID
		";

        /// <summary>
        /// Sums _Ist#Dauer. GetStundenAnzahlBy adds the abgerechnet condition after
        /// FormatForAuftrag has appended its WHERE clause.
        /// </summary>
        private readonly string selectStundenAnzahl = $@"
Select ISNULL(Sum(GBTagezeile._Ist#Dauer),0) Anzahl 
FROM GBTagezeile
{VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden("GBTagezeile")}
		";

        private readonly string selectAbgerechneteNebenkosten = @"
	Select ISNULL(Sum(GBNebenkosten.Betrag),0) Betrag from
	(SELECT ISNULL(Sum(Betrag),0) 'Betrag'
	, #Auftrag  
	FROM GBNebenkosten where GBNebenkosten.abgerechnet = 1
	GROUP BY #Auftrag) GBNebenkosten
		";

        public EinzelWerte(IDbConnector connector)
        {
            this.connector = connector;
        }

        public int GetRechnungsAnzahlBy(string auftragIds)
        {
            string select = FormatForAuftrag(selectAnzahlRechnungen, auftragIds);
            return GetIntValue(select);
        }
        public decimal GetRechnungOffenBetragBy(string auftragIds)
        {
            string select = FormatForAuftrag(selectWertOffeneRechnungen, auftragIds);
            return Convert.ToDecimal(GetValue(select));
        }
        public decimal GetRechnungsBetragBy(string auftragIds)
        {
            string select = FormatForAuftrag(selectWertRechnungen, auftragIds);
            return Convert.ToDecimal(GetValue(select));
        }
        public decimal GetBruttoRechnungsBetragBy(string auftragIds)
        {
            string select = FormatForAuftrag(selectWertRechnungenBrutto, auftragIds);
            return Convert.ToDecimal(GetValue(select));
        }

        public decimal GetAbgerechneteNebenkostenBetragBy(string auftragIds)
        {
            string select = FormatForAuftrag(selectAbgerechneteNebenkosten, auftragIds);
            // The outer sum adds the amounts of all matching orders; with no rows ISNULL
            // yields 0.
            return Convert.ToDecimal(GetValue(select));
        }

        public float GetStundenAnzahlBy(string auftragIds)
        {
            string select = FormatForAuftrag(selectStundenAnzahl, auftragIds);
            // The condition is appended after the closing parenthesis of FormatForAuftrag's WHERE
            // group, so it applies to both branches: WHERE (A OR B) AND abgerechnet=1.
            select += $" AND GBTagezeile.abgerechnet=1";
            // The scalar is converted to double first and then narrowed to float.
            return (float)Convert.ToDouble(GetValue(select));
        }

        private string FormatForAuftrag(string select, string ids)
        {
            ids = ToIdList(ids);
            // This branch also covers lists with no valid token, such as "x, y": ToIdList returns
            // an empty string, and the filter becomes IN (NULL).
            if (string.IsNullOrEmpty(ids))
            {
                ids = "NULL";
            }
            string joinSelect = AbschnitteZusammenfassen ? "join GBAuftrag on GBAuftrag.ID = #Auftrag " : string.Empty;
            string abschnittsSelect = AbschnitteZusammenfassen ? $" OR (#Auftrag#Hauptauftrag IN ({ids}) AND Abschnitt is NOT NULL) " : string.Empty;
            // With the flag set and ids "4,9", the result is WHERE (#Auftrag IN (4,9) OR
            // (#Auftrag#Hauptauftrag IN (4,9) AND Abschnitt is NOT NULL) ). Without the flag, only
            // the IN part remains.
            string whereSelect = $"#Auftrag IN ({ids}){abschnittsSelect}";

            return $@"
{select}
{joinSelect}
WHERE ({whereSelect})
";
        }

        private static string ToIdList(string ids)
        {
            // An empty list stays empty; FormatForAuftrag then filters on "IN (NULL)", which
            // matches no order.
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            // Trims each comma-separated token and keeps only tokens that parse as long, so " 12,
            // abc,7" becomes "12,7". Only those tokens are written into the SQL text.
            return string.Join(",", ids.Split(',').Select(id => id.Trim()).Where(id => long.TryParse(id, out _)));
        }

        private int GetIntValue(string select)
        {
            return Convert.ToInt32(GetValue(select));
        }

        /// <summary>
        /// Returns the first column of the first row. An aggregate query without GROUP BY, as every
        /// template here is, always yields exactly one row.
        /// </summary>
        private object GetValue(string select)
        {
            return connector.CreateCommand(select).ExecuteScalar();
        }

    }
}
