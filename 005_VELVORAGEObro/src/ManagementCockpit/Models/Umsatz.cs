/*
 * Supplies a cockpit table of revenue movements, one row per booking, for every invoice that had a
 * booking in the last six calendar years. The inherited Load fetches it through SqlSource.
 */
using VELVORA.GEObüro.ML;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
	/// <summary>
	/// Eine Ausweisung des Umsatzes der letzten Jahre
	/// </summary>
	public class Umsatz : TableManagementDescription
	{
		/// <summary>
		/// Bookings of type -1 or 4 count as 'Zahlungseingang', take the booking date and have
		/// their amount negated. All others count as 'gestellte Rechnung' at the invoice date. The
		/// year window runs from Y-5 to Y, where Y is the current year in Central European time.
		/// </summary>
		private const string selectUmsatz = @"
select
	firma_GBRechnung.Nummer,
	firma_GBRechnung.Datum Rechnungsdatum,
	GBBuchung.Datum Buchungsdatum,
	GBBuchungsart.Name Buchungsart,
	CASE WHEN GBBuchung.#Buchungsart IN (-1,4) THEN GBBuchung.Datum ELSE firma_GBRechnung.Datum END Datum,
	CASE WHEN GBBuchung.#Buchungsart IN (-1,4) THEN -GBBuchung.Betrag ELSE GBBuchung.Betrag END Betrag,
	CASE WHEN GBBuchung.#Buchungsart IN (-1,4) THEN 'Zahlungseingang' ELSE 'gestellte Rechnung' END Name
from (
	SELECT distinct #Rechnung
	FROM gbbuchung b
	WHERE year(b.Datum) between year(Dateadd(YEAR,-5,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))) AND year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) 
)b
join GBBuchung on b.#Rechnung = GBBuchung.#Rechnung
join GBBuchungsart on GBBuchungsart.ID=GBBuchung.#Buchungsart
join gbrechnung firma_GBRechnung ON firma_GBRechnung.ID=GBBuchung.#Rechnung
";
		public Umsatz(IDataContext dataContext)
			: base(dataContext)
		{
			SqlSource = string.Format(selectUmsatz, ml.ml_string(12275,"Zahlungseingang"), ml.ml_string(12276,"gestellte Rechnung"));
			Execute = "Umsatzstatistik";
		}
	}
}
