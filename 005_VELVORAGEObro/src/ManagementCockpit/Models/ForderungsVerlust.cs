/*
 * Lists each booking on invoices dated within the last ten years up to now, with the invoice date,
 * an amount and a localized label.
 */
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class ForderungsVerlust : TableManagementDescription
    {
        /// <summary>
        /// Payments (kind -1) get their sign flipped and the first label; every other booking keeps
        /// its sign and gets the second label.
        /// </summary>
        private const string selectForderungsVerlust = @"
select firma_GBRechnung.Datum,
CASE WHEN #Buchungsart = -1 THEN -Betrag ELSE Betrag END Betrag,
CASE WHEN #Buchungsart = -1 THEN '{0}' ELSE '{1}' END Name
from GBBuchung 
join GBRechnung firma_GBRechnung ON firma_GBRechnung.ID=GBBuchung.#Rechnung
where firma_GBRechnung.Datum between Dateadd(YEAR,-10,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AND CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') 
";

        public ForderungsVerlust(IDataContext dataContext) : base(dataContext)
        {
            SqlSource = string.Format(selectForderungsVerlust, ml.ml_string(5491, "Zahlung"), ml.ml_string(995, "Umsatz"));
            Execute = "Forderungsverluste";
        }
    }
}
