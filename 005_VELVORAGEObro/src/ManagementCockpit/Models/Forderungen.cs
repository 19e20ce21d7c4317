/*
 * Lists each invoice dated in the current Central European year with its booked total, amount paid
 * and amount still open, plus today's date and two localized label columns filled in by
 * string.Format.
 */
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class Forderungen : TableManagementDescription
    {
        /// <summary>
        /// Bookings of kind -1 count as payments with their sign flipped; all other bookings add to
        /// Summe. Example: bookings of 500 and 200 plus a payment of -300 give Summe 700, Gezahlt
        /// 300 and Offen 400.
        /// </summary>
        private const string selectForderungen = @"
SELECT *
FROM (
 SELECT 
	firma_GBRechnung.Datum,
	a.Summe,
	a.gezahlt Gezahlt,
	a.summe-a.gezahlt Offen,
	CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') Heute,
	'{0}' Forderung,
	'{1}' Umsatz
 from GBRechnung firma_GBRechnung
 join(
	select #rechnung,
	 sum(case when #Buchungsart<>-1 then betrag else 0 end) Summe, 
	 sum(case when #Buchungsart%100=4 then betrag else 0 end) mahngeb, 
	 sum(case when #Buchungsart=-1 then -betrag else 0 end) gezahlt 
	from gbbuchung 
	group by #Rechnung
 ) a ON a.#Rechnung=firma_GBRechnung.ID
 join GBVorgang on GBVorgang.ID=firma_GBRechnung.#Vorgang
 where year(firma_GBRechnung.Datum) = YEAR(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))
) b
";

        public Forderungen(IDataContext dataContext) : base(dataContext)
        {
            SqlSource = string.Format(selectForderungen, ml.ml_string(12274, "Forderung"), ml.ml_string(995, "Umsatz"));
            Execute = "Forderungsliste";
        }
    }
}
