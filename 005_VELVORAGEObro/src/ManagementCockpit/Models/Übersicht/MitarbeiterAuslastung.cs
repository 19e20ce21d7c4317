/*
 * Supplies a cockpit table of employee hours for the previous and current month, with one row per
 * category, period, employee and date. Logged diary hours are classed by whether they belong to an
 * order and by activity type. Target hours are added for days that have no diary line at all.
 * Category and period labels come from ml strings formatted into the query.
 */
using VELVORA.GEObüro.ML;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models.Übersicht
{
	public class MitarbeiterAuslastung : TableManagementDescription
	{
		/// <summary>
		/// The CTE starts at the first of the previous month. Subtracting DAY(now)-1 days gives the
		/// first of this month (on day 15 it goes back 14), and one more month is then subtracted.
		/// It runs to today in at most about 61 steps, under the default recursion limit of 100.
		/// Lines without an order map activity types 1, 2, 4 and 5 to {2}, type 3 to {3} and others
		/// to {4}, while order lines become {5}. Target hours become {6}, taken from that weekday's
		/// SollStd with weekday 1 as Monday, which holds when DATEFIRST is 1. Zeitraum compares
		/// only the month with now.
		/// </summary>
		private const string selectMitarbeiterAulastung = @"
;WITH CTE_DatesTable
AS
(
	SELECT cast(DATEADD(MONTH, -1 , dateadd(DAY,-DAY(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))+1,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))) as DATE)  AS [date]
	UNION ALL
	SELECT DATEADD(dd, 1, [date])
	FROM CTE_DatesTable
	WHERE DATEADD(dd, 1, [date]) <= cast (CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') as DATE)
)
select stunden.Art
, CASE WHEN month(Datum) = month(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) THEN '{0}' ELSE '{1}' END Zeitraum
, SUM(round(Anzahl,2)) Anzahl
, ISNULL(GBAdresse.Vorname,'') + ' ' + ISNULL(GBAdresse.Nachname,'') + ' (' + GBMitarbeiter.Name + ')' Mitarbeiter
, Datum
FROM
(
select 
CASE WHEN firma_GBTagezeile.#Auftrag IS NULL 
THEN 
	CASE 
	WHEN firma_GBTagezeile.#Tätigkeitsart IN (1,2,4,5) THEN '{2}'
	WHEN firma_GBTagezeile.#Tätigkeitsart=3 THEN '{3}'
	ELSE '{4}' END
ELSE '{5}' 
END AS Art
, firma_GBTagezeile._Ist#Dauer Anzahl
, firma_GBTagezeile.Datum
, firma_GBTagezeile.#Mitarbeiter
from GBTagezeile firma_GBTagezeile

/* VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden */
JOIN GBTätigkeitsart infoFilter ON infoFilter.ID=firma_GBTagezeile.#Tätigkeitsart AND infoFilter.Info = 0

where ((month(firma_GBTagezeile.Datum) = month(dateadd( MONTH, -1, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))) AND year(firma_GBTagezeile.Datum) = year(dateadd( MONTH, -1, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')))) 
OR (month(firma_GBTagezeile.Datum) = month(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AND year(firma_GBTagezeile.Datum) = year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))))

UNION ALL

SELECT 
'{6}' Art
, CASE 
	WHEN datepart(weekday,date)=1 THEN SollStd_MO
	WHEN datepart(weekday,date)=2 THEN SollStd_DI
	WHEN datepart(weekday,date)=3 THEN SollStd_MI
	WHEN datepart(weekday,date)=4 THEN SollStd_DO
	WHEN datepart(weekday,date)=5 THEN SollStd_FR
	WHEN datepart(weekday,date)=6 THEN SollStd_SA
	ELSE SollStd_SO END Dauer
, mitarbeiterDates.[DATE] Datum, mitarbeiterDates.ID
FROM 
(
SELECT [DATE], firma_GBMitarbeiter.ID
FROM CTE_DatesTable,GBMitarbeiter firma_GBMitarbeiter
) mitarbeiterDates
join GBMitarbeiter ON GBMitarbeiter.ID=mitarbeiterDates.ID
left join gbTagezeile ON gbTagezeile.#Mitarbeiter = mitarbeiterDates.ID AND mitarbeiterDates.[Date]=GBTagezeile.Datum	
WHERE gbTagezeile.ID IS NULL AND (GBMitarbeiter.Firmenaustritt >= mitarbeiterDates.[date] OR GBMitarbeiter.Firmenaustritt IS NULL)
	AND GBMitarbeiter.Firmeneintritt <= mitarbeiterDates.[date]
	AND (GBMitarbeiter.Elternzeit_von IS NULL OR GBMitarbeiter.Elternzeit_von > mitarbeiterDates.[date] OR GBMitarbeiter.Elternzeit_bis IS NULL OR GBMitarbeiter.Elternzeit_bis < mitarbeiterDates.[date])
	AND GBMitarbeiter.gesperrt IS NULL 
) stunden
join GBMitarbeiter on GBMitarbeiter.ID = stunden.#Mitarbeiter
left outer join GBAdresse on GBAdresse.ID = GBMitarbeiter.#Adresse
group by stunden.Art
, CASE WHEN month(Datum) = month(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) THEN '{0}' ELSE '{1}' END 
, ISNULL(GBAdresse.Vorname,'') + ' ' + ISNULL(GBAdresse.Nachname,'') + ' (' + GBMitarbeiter.Name + ')'
, Datum
			";

		public MitarbeiterAuslastung(IDataContext dataContext) : base(dataContext)
		{
			// Placeholder order matters: {0} and {1} are the two period labels, {2} to {5} are the
			// logged-hour categories, and {6} is the target-hour category. Each ml_string gets a
			// numeric key and a default text.
			SqlSource = string.Format(selectMitarbeiterAulastung, ml.ml_string(12269,"Aktueller Monat"),ml.ml_string(4582,"Vormonat"),ml.ml_string(12270,"Urlaub / Freizeitausgleich"),ml.ml_string(1592,"Krank"),ml.ml_string(12271,"nicht Auftragsbezogen"),ml.ml_string(1659,"Auftragsbezogen"),ml.ml_string(12272,"nicht erfasste Tagebuchstunden"));
		}
	}
}
