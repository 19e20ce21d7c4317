/*
 * Counts today's active employees per attendance label, using three localized labels whose
 * fallback texts are Anwesend, Urlaub and Krank. Each employee is left-joined to a union of
 * today's time entries and appointments, and an employee with no match defaults to the Anwesend
 * label. The outer filter keeps only employees who are employed today, are not blocked, are not on
 * parental leave and have target hours on today's weekday.
 */
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class MitarbeiterHeute : TableManagementDescription
    {
        /// <summary>
        /// Label sources: time entries dated today with activity kind 1 or 2 give {1}, and kind 3
        /// gives {2}. Appointments running now, or starting or ending between today's midnight and
        /// tomorrow's midnight inclusive, give {1} or {2} by the same kinds taken from their
        /// appointment type. Appointments with Status 3 give {0}. Appointment resources are matched
        /// directly against employee IDs. UNION drops duplicate employee/label pairs, so vacation
        /// recorded both as a time entry and as an appointment counts once. An employee matched
        /// under two labels is counted in both groups.
        /// </summary>
        private const string select = @"
SELECT COUNT(#Mitarbeiter) Anzahl, Name
FROM (
SELECT firma_GBMitarbeiter.ID #Mitarbeiter, ISNULL(a.Name,'{0}') Name
FROM GBMitarbeiter firma_GBMitarbeiter
left join
(
select GBTagezeile.#Mitarbeiter, '{1}' Name
from GBTagezeile

/* VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden */
JOIN GBTätigkeitsart infoFilter ON infoFilter.ID=GBTagezeile.#Tätigkeitsart AND infoFilter.Info = 0

WHERE GBTagezeile.#Tätigkeitsart IN (1,2) 
AND year(GBTagezeile.Datum ) = year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))
AND month(GBTagezeile.Datum ) = month(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))
AND day(GBTagezeile.Datum ) = day(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))

union

select GBTagezeile.#Mitarbeiter, '{2}' 
from GBTagezeile

/* VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden */
JOIN GBTätigkeitsart infoFilter ON infoFilter.ID=GBTagezeile.#Tätigkeitsart AND infoFilter.Info = 0

WHERE GBTagezeile.#Tätigkeitsart = 3 
AND year(GBTagezeile.Datum ) = year(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))
AND month(GBTagezeile.Datum ) = month(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))
AND day(GBTagezeile.Datum ) = day(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))

union

select GBTerminRessource.#Ressource, '{1}' 
from GBTermin
join GBTerminRessource on GBTermin.ID = GBTerminRessource.#Termin
join GBTerminart on GBTerminart.ID=GBTermin.#Terminart
WHERE #Tätigkeitsart IN (1,2) 
AND (
CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') BETWEEN Datum_von AND Datum_bis
OR Datum_von between CAST(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') as DATE) AND CAST(dateadd(DAY,1,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) as DATE) 
OR Datum_bis between CAST(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') as DATE) AND CAST(dateadd(DAY,1,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) as DATE)
)

union

select GBTerminRessource.#Ressource, '{2}' 
from GBTermin
join GBTerminRessource on GBTermin.ID = GBTerminRessource.#Termin
join GBTerminart on GBTerminart.ID=GBTermin.#Terminart
WHERE #Tätigkeitsart = 3
AND (
CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') BETWEEN Datum_von AND Datum_bis
OR Datum_von between CAST(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') as DATE) AND CAST(dateadd(DAY,1,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) as DATE) 
OR Datum_bis between CAST(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') as DATE) AND CAST(dateadd(DAY,1,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) as DATE)
)

union

select GBTerminRessource.#Ressource, '{0}' 
from GBTermin
join GBTerminRessource on GBTermin.ID = GBTerminRessource.#Termin
WHERE GBTermin.Status = 3
AND (CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') BETWEEN Datum_von AND Datum_bis
OR Datum_von between CAST(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') as DATE) AND CAST(dateadd(DAY,1,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) as DATE) 
OR Datum_bis between CAST(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') as DATE) AND CAST(dateadd(DAY,1,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) as DATE))
) a
ON a.#Mitarbeiter=firma_GBMitarbeiter.ID
WHERE (firma_GBMitarbeiter.Firmenaustritt >= CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') OR firma_GBMitarbeiter.Firmenaustritt IS NULL)
				AND firma_GBMitarbeiter.Firmeneintritt <= CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')
				AND (firma_GBMitarbeiter.Elternzeit_von IS NULL 
					 OR firma_GBMitarbeiter.Elternzeit_von > CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')
					 OR firma_GBMitarbeiter.Elternzeit_bis IS NULL 
					 OR firma_GBMitarbeiter.Elternzeit_bis < CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))
				AND firma_GBMitarbeiter.gesperrt IS NULL
				AND (
					datepart(weekday,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))=1 AND SollStd_MO>0
					OR datepart(weekday,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))=2 AND SollStd_DI>0
					OR datepart(weekday,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))=3 AND SollStd_MI>0
					OR datepart(weekday,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))=4 AND SollStd_DO>0
					OR datepart(weekday,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))=5 AND SollStd_FR>0
					OR datepart(weekday,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))=6 AND SollStd_SA>0
					OR datepart(weekday,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))=7 AND SollStd_SO>0)
) b
group by Name";

        /// <summary>
        /// An employee on parental leave is excluded only when both Elternzeit dates are set and
        /// today lies between them. The weekday test maps datepart value 1 to SollStd_MO, which
        /// lines up with Monday only when the session's DATEFIRST is 1.
        /// </summary>
        public MitarbeiterHeute(IDataContext dataContext) : base(dataContext)
        {
            // string.Format fills {0}, {1} and {2} in every branch, so the query returns the
            // localized strings themselves and the rows are grouped on them.
            SqlSource = string.Format(select, new object[]{ml.ml_string(4827, "Anwesend"),ml.ml_string(1820, "Urlaub"), ml.ml_string(1592, "Krank")});
            Execute = "Terminkalender";
        }
    }
}
