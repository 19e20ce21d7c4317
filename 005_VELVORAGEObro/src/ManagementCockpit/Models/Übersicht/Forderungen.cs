/*
 * Computes one decimal: the open amount over all invoices of open or future Vorgänge on
 * non-archived orders, excluding Vorgang type 5.
 */
using VELVORA.GEObüro.ML;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models.Übersicht
{
	/// <summary>
	/// Eine Ausweisung aller nicht bezahlten Rechnungen
	/// </summary>
	internal class Forderungen : GenericManagementDescription<decimal>
	{
		/// <summary>
		/// Both CASE branches add Betrag as stored, so only a null #Buchungsart adds 0. Bookings
		/// count up to and including today, meaning before tomorrow's date in Central European
		/// time, and zero amounts are skipped. Sums run first per invoice and then across invoices,
		/// and no rows yields null.
		/// </summary>
		private string select = @"
select sum (betrag) Forderungen
FROM (
select 
		sum(case 
				/* gefordert */
				when #Buchungsart<>-1 then betrag 
				/* bezahl */
				when #Buchungsart=-1 then betrag 
				else 0 end
			) betrag
from gbrechnung firma_GBRechnung
join gbbuchung ON firma_GBRechnung.id=gbbuchung.#rechnung 
join gbvorgang on #vorgang=gbvorgang.id 
join gbauftrag on gbauftrag.ID = firma_GBRechnung.#Auftrag

/* ohne Stornierungsvorgänge */
where gbvorgang.#vorgangsart<>5
/* nur offene Vorgänge oder geplante */ 
and (gbvorgang.ende is null or gbvorgang.ende>=convert(date,dateadd(DAY,1,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))))
/* nur nicht-archivierte Aufträge */ 
and gbauftrag.archiviert = 0
/* alle Buchungen bis einschließlich heute */
AND gbbuchung.datum<convert(date,dateadd(DAY,1,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')))
AND gbbuchung.Betrag <> 0
group by #rechnung
) a
";
		public Forderungen(IDataContext dataContext)
			: base(dataContext)
		{
			SqlSource = select;
		}
	}
}
