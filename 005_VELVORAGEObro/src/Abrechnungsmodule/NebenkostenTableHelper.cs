/*
 * Loads the GBNebenkosten rows for a Rechnungsdaten-Ansatz by handing table name, extra columns
 * and a join to the base class ReloadTable, which builds and runs the full query, and sums their
 * Betrag column.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Data.OleDb;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule
{
	/// <summary>
	/// Ist für das Laden der <see cref="Nebenkosten"/>-Ansätze verantwortlich.
	/// </summary>
	public class NebenkostenTableHelper : RechnungsdatenTableHelper
	{
		protected override void LoadTable(DataTable table, int rechnungsdatenID, int auftragsID)
		{
			// Per row: Abrechnungsart 1 gives _UstSatz 1 and _Erlöse 0, 2 gives 1 and 1, 0 gives 0
			// and 0; rows with Abrechnungsart 3 are left out.
			string select = string.Format("SELECT ID, (CASE WHEN #Abrechnungsart=1 OR #Abrechnungsart=2 THEN {0} ELSE {1} END) as _UstSatz ", 1, 0)
				+ ", CAST(CASE WHEN #Abrechnungsart=1 OR #Abrechnungsart=0 THEN 0 ELSE 1 END AS BIT) as _Erlöse FROM gbnebenkosten WHERE #Abrechnungsart <> 3";

			// This is an inner join, so only rows that the subquery keeps reach the result.
			string join = string.Format("JOIN ({0}) b ON b.ID=GBNebenkosten.ID ", select)
				+ "LEFT OUTER JOIN GBNebenkostenart ON GBNebenkostenart.ID=GBNebenkosten.#nebenkostenart "
				+ "LEFT OUTER JOIN GBNebenkostengruppe ON GBNebenkostengruppe.ID=GBNebenkostenart.#nebenkostengruppe";

			this.ReloadTable(table, rechnungsdatenID, "GBNebenkosten", "GBNebenkostenart.Preis as Einzelpreis, GBNebenkostenart.Name as Name, GBNebenkostengruppe.Name as Gruppe,GBNebenkostengruppe.ID as _#Nebenkostengruppe, CASE WHEN GBNebenkostenart.#Nebenkostengruppe IS NULL THEN GBNebenkostenart.Positionsnr_Rechnung ELSE GBNebenkostengruppe.Positionsnr_Rechnung END as Positionsnr_Rechnung, _UstSatz, _Erlöse", join, auftragsID);
		}

		public override decimal GetBetragFrom(IEnumerable<DataRow> rows)
		{
			// A Betrag that is DBNull or not a decimal is skipped, and no rows yields 0.
			return rows.Where(row => row["Betrag"] is decimal).Select(row => (decimal)row["Betrag"]).Sum();
		}
	}
}
