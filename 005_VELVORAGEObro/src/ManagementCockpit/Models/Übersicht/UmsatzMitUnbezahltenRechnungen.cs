
/*
 * Sums the amounts of bookings that are linked to an invoice and dated in the current Central
 * European year. With onlyCurrentYear false, earlier years are included too. Bookings of type -1
 * and types equal to 3 modulo 100 are left out.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Models.Übersicht
{
    internal class UmsatzMitUnbezahltenRechnungen : GenericManagementDescription<decimal>
    {
        private readonly string selectUmsatzInklUnbezahlterRechnungen = @"
select SUM(GBBuchung.Betrag) Betrag
from GBBuchung 
join GBRechnung firma_GBRechnung ON firma_GBRechnung.ID=GBBuchung.#Rechnung
where year(GBBuchung.Datum) {0} YEAR(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))
	AND #buchungsart%100 <> {2}
	AND (#Buchungsart <> {1})";

        public UmsatzMitUnbezahltenRechnungen(IDataContext dataContext, bool onlyCurrentYear = true) : base(dataContext)
        {
            string yearSelect = onlyCurrentYear ? "=" : "<=";
            // Fills {0} with the year comparison, {1} with -1 and {2} with 3.
            selectUmsatzInklUnbezahlterRechnungen = string.Format(selectUmsatzInklUnbezahlterRechnungen, yearSelect, -1, 3);
            SqlSource = selectUmsatzInklUnbezahlterRechnungen;
        }
    }
}
