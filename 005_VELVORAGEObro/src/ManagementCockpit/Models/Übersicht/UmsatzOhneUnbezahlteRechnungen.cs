/*
 * Sums booking amounts only for invoices that have at least one booking of type -1. The type -1
 * bookings themselves, and types equal to 3 modulo 100, are not added. The year filter compares
 * with "=" or "<=" against the current Central European year, depending on onlyCurrentYear.
 */
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models.Übersicht
{
    internal class UmsatzOhneUnbezahlteRechnungen : GenericManagementDescription<decimal>
    {
        /// <summary>
        /// An invoice with several type -1 bookings appears only once in the subquery, so its
        /// bookings are summed once.
        /// </summary>
        private readonly string selectUmsatzExklUnbezahlterRechnungen = @"
select SUM(GBBuchung.Betrag) Betrag
from (

	SELECT DISTINCT #Rechnung
	FROM GBBuchung 
	WHERE #Buchungsart = {1}
) 
rechnungen

join GBRechnung firma_GBRechnung ON firma_GBRechnung.ID=rechnungen.#Rechnung
join GBBuchung ON GBBuchung.#Rechnung=firma_GBRechnung.ID
where year(GBBuchung.Datum) {0} year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))
	AND #buchungsart%100 <> {2}
	AND #Buchungsart <> {1}";

        public UmsatzOhneUnbezahlteRechnungen(IDataContext dataContext, bool onlyCurrentYear = true) : base(dataContext)
        {
            string yearSelect = onlyCurrentYear ? "=" : "<=";
            // -1 fills {1}, which is used twice: once to select invoices in the subquery and once
            // to exclude those bookings from the sum.
            selectUmsatzExklUnbezahlterRechnungen = string.Format(selectUmsatzExklUnbezahlterRechnungen, yearSelect, -1, 3);
            SqlSource = selectUmsatzExklUnbezahlterRechnungen;
        }
    }
}
