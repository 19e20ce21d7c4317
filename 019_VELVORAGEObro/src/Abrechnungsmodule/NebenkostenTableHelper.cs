/*
 * Loads a billing record's incidental costs into a DataTable via the base ReloadTable, adding
 * price, names, group and derived tax and revenue flags, and sums their amounts.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule
{
    public class NebenkostenTableHelper : RechnungsdatenTableHelper
    {
        protected override void LoadTable(DataTable table, int rechnungsdatenID, int auftragsID)
        {
            // _UstSatz is 1 for #Abrechnungsart 1 or 2, else 0; _Erlöse is 0 for 1 or 0, else 1;
            // type 3 is excluded, so type 2 yields _UstSatz 1 and _Erlöse 1.
            var x = string.Format("SELECT ID, (CASE WHEN #Abrechnungsart=1 OR #Abrechnungsart=2"
                + " THEN {0} ELSE {1} END) as _UstSatz ", 1, 0)
                + ", CAST(CASE WHEN #Abrechnungsart=1 OR #Abrechnungsart=0"
                + " THEN 0 ELSE 1 END AS BIT) as _Erlöse FROM gbnebenkosten"
                + " WHERE #Abrechnungsart <> 3";

            // The inner join on the subquery drops type 3 rows; the outer joins keep costs without
            // an article or group.
            var xJoin = string.Format("JOIN ({0}) b ON b.ID=GBNebenkosten.ID ", x)
                + "LEFT OUTER JOIN GBNebenkostenart ON GBNebenkostenart.ID=GBNebenkosten.#nebenkostenart"
                + " LEFT OUTER JOIN GBNebenkostengruppe ON GBNebenkostengruppe.ID="
                + "GBNebenkostenart.#nebenkostengruppe";

            // Positionsnr_Rechnung comes from the group when the article has one, otherwise from
            // the article.
            ReloadTable(table, rechnungsdatenID, "GBNebenkosten",
                "GBNebenkostenart.Preis as Einzelpreis"
                + ", GBNebenkostenart.Name as Name, GBNebenkostengruppe.Name as Gruppe"
                + ",GBNebenkostengruppe.ID as _#Nebenkostengruppe, CASE WHEN GBNebenkostenart.#Nebenkostengruppe IS NULL"
                + " THEN GBNebenkostenart.Positionsnr_Rechnung ELSE GBNebenkostengruppe.Positionsnr_Rechnung END as Positionsnr_Rechnung, _UstSatz, _Erlöse", xJoin, auftragsID);
        }

        /// <summary>
        /// Summe der Beträge der nebenkosten.
        /// </summary>
        public override decimal GetBetragFrom(IEnumerable<DataRow> rows)
        {
            // Betrag values that are not decimal, such as DBNull, are skipped; no rows give 0.
            return rows.Where(row => row["Betrag"] is decimal).Select(row => (decimal)row["Betrag"]).Sum();
        }
    }
}
