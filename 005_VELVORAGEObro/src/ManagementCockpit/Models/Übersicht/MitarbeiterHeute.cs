/*
 * Counts, for the current day, how many active employees fall under each status label. One SQL
 * text gathers status rows per employee from today's time entries and appointments, left-joins
 * them onto the employee table and groups the result by label. Employees with no matching row get
 * the fallback label. The constructor fills the four label placeholders with texts from
 * ml.ml_string and stores the finished query as SqlSource.
 */
using VELVORA.GEObüro.ML;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models.Übersicht
{
    /// <summary>
    /// Subquery a combines five sources with UNION. The first two are time entries dated today with
    /// #Tätigkeitsart 1 or 2 (label {1}) or 3 (label {2}), limited to activity types with Info = 0.
    /// The next two are appointments whose Terminart has #Tätigkeitsart 1 or 2 ({1}) or 3 ({2}).
    /// The last is all-day appointments with Status 3 ({3}). An appointment counts when now lies
    /// between Datum_von and Datum_bis, or when either bound falls between today's and tomorrow's
    /// date, inclusive. UNION removes only identical pairs, so an employee with rows under two
    /// labels is counted under each.
    /// </summary>
    public class MitarbeiterHeute : TableManagementDescription
    {
        /// <summary>
        /// Now is always SYSDATETIMEOFFSET converted to Central European time and cut to whole
        /// seconds, so day boundaries do not depend on the server's time zone. An employee is
        /// counted only if they have joined, have not left, have gesperrt NULL, are not inside an
        /// Elternzeit range (a NULL bound counts as outside), and have SollStd above 0 for today.
        /// Weekday numbers 1 to 7 are matched to SollStd_MO through SollStd_SO, which lines up with
        /// datepart(weekday) only when the session's DATEFIRST is 1.
        /// </summary>
        private const string selectMitarbeiterHeute = @"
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

			select GBTerminRessource.#Ressource, '{3}' 
			from GBTermin
			join GBTerminRessource on GBTermin.ID = GBTerminRessource.#Termin
			WHERE GBTermin.Status = 3 
						AND AllDay = 1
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
					OR datepart(weekday,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))=7 AND SollStd_SO>0)			) b
			group by Name
			";
        public MitarbeiterHeute(IDataContext dataContext) : base(dataContext)
        {
            // Placeholder order: {0} labels employees with no row in a, {1} the type 1 and 2
            // branches, {2} the type 3 branches, and {3} the all-day Status 3 appointments.
            SqlSource = string.Format(selectMitarbeiterHeute, ml.ml_string(12268, "Anwesend"), ml.ml_string(1820, "Urlaub"), ml.ml_string(1592, "Krank"), ml.ml_string(4826, "Abwesend"));
        }
    }
}
