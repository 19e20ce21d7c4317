/*
 * Supplies a cockpit table of invoice revenue for the current and previous year. It has one row
 * per invoice with its month, order and order type, plus each row's share of its year's total.
 */
using VELVORA.GEObüro.ML;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
	/// <summary>
	/// Eine Ausweisung des monatlichen Umsatzes der letzten 2 Jahre und Anteil aufgeteilt nach Auftragsarte
	/// </summary>
	public class Umsätze : TableManagementDescription
	{
		/// <summary>
		/// Bookings are summed per invoice, skipping Buchungsart -1. Aktuell holds that sum only
		/// for current-year invoices and Vorjahr only for previous-year ones, with the other left
		/// null. The windowed SUM over() totals the whole result, so current-year rows of 100 and
		/// 300 get Anteil_Aktuell 0.25 and 0.75. NULLIF turns a zero total into null rather than a
		/// division error. Monat follows the session language through DATENAME.
		/// </summary>
		private const string selectUmsatz = @" 
select Monat, Jahr, Datum, Aktuell, Vorjahr,Nummer,Auftragsart, AuftragsartKurz,
(cast(Aktuell as float)/NULLIF(SUM(cast(Aktuell as float)) over(),0)) Anteil_Aktuell,
(cast(Vorjahr as float)/NULLIF(SUM(cast(Vorjahr as float)) over(),0)) Anteil_Vorjahr,
Betrag
from (
	SELECT 
		DATENAME(MONTH, firma_GBRechnung.Datum) Monat,
		YEAR (firma_GBRechnung.Datum) Jahr,
		firma_GBRechnung.Datum,
		CASE WHEN year(firma_GBRechnung.Datum) = year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) THEN GBBuchung.Betrag ELSE NULL END Aktuell,  
		CASE WHEN year(firma_GBRechnung.Datum) = year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))-1 THEN GBBuchung.Betrag ELSE NULL END Vorjahr,  
		GBBuchung.Betrag,
		GBAuftrag.Nummer,
		GBAuftragsart.KurzName AuftragsartKurz,
		GBAuftragsart.Name Auftragsart
	from GBRechnung firma_GBRechnung
	JOIN (
		SELECT #Rechnung,sum(Betrag) Betrag
		FROM GBBuchung
		WHERE #Buchungsart<>-1
		GROUP BY #rechnung
		) gbbuchung ON firma_GBRechnung.ID=GBBuchung.#Rechnung
	join GBVorgang on GBVorgang.ID=firma_GBRechnung.#Vorgang
	join GBAuftrag on GBVorgang.#Auftrag=GBAuftrag.ID
	join GBAuftragsart on GBAuftragsart.ID=GBAuftrag.#Auftragsart
	where year(firma_GBRechnung.Datum) = year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))-1 OR year(firma_GBRechnung.Datum)=year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))
) a";
		public Umsätze(IDataContext dataContext)
			: base(dataContext)
		{
			SqlSource = selectUmsatz;
			Execute = "Umsatzstatistik";
		}
	}
}
