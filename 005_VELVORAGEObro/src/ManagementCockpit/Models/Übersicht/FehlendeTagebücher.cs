/*
 * Supplies a cockpit table of missing diary days. For each employee obliged to keep a diary, it
 * lists each of the last 31 days on which they were expected to work but logged no counting diary
 * line. The query builds the day list, pairs it with employees, flags days without entries and
 * keeps only the flagged ones.
 */
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.ManagementCockpit.Models.Übersicht
{
	/// <summary>
	/// Listet alle fehlenden Tagebücher der letzten 30 Tage
	/// </summary>
	internal class FehlendeTagebücher : TableManagementDescription
	{
		/// <summary>
		/// The leading ';' ends any prior statement, as a CTE requires. The recursive CTE yields
		/// today minus 30 through today, which takes 30 recursion steps, within SQL Server's
		/// default limit of 100. A day counts only inside the employment span, outside a fully
		/// dated parental leave, before any lock date, and where that weekday's SollStd is above 0.
		/// Weekday 1 is read as Monday, which holds when DATEFIRST is 1. Wert is 1 when no line
		/// exists or none has an Info = 0 type. DatumText uses style 104 (dd.mm.yyyy) plus the
		/// weekday name.
		/// </summary>
		private const string selectFehlendeTagebücher = @"
			;WITH CTE_DatesTable
			AS
			(
				SELECT cast(dateadd(DAY,-30,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') ) as DATE)  AS [date]
				UNION ALL
				SELECT DATEADD(dd, 1, [date])
				FROM CTE_DatesTable
				WHERE DATEADD(dd, 1, [date]) <= cast (CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') as DATE)
			)
			SELECT * , convert(varchar(10),Datum,104) + ' (' + Wochentag + ')' DatumText 
			FROM (
			Select 
				GBMitarbeiter.Name,
				GBMitarbeiter.Personalnr, 
				GBAdresse.Vorname + ' ' + GBAdresse.Nachname as AName, 
					cast(mitarbeiter.date as SmallDateTime) as Datum, 
				datename(weekday, mitarbeiter.date) Wochentag,
				CASE WHEN GBTagezeile.Datum IS NULL	
					OR Not Exists (
						Select 'x'
						From GBTagezeile

						/* VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden */
						JOIN GBTätigkeitsart infoFilter ON infoFilter.ID=GBTagezeile.#Tätigkeitsart AND infoFilter.Info = 0

						where #mitarbeiter=GBMitarbeiter.ID 
							and cast(Datum as date) = mitarbeiter.date 
						) THEN 1
						ELSE 0 
					END Wert,
					CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') heute
			From 
			(
			SELECT [DATE],firma_GBMitarbeiter.ID
			FROM CTE_DatesTable,GBMitarbeiter firma_GBMitarbeiter
			WHERE (firma_GBMitarbeiter.Firmenaustritt >= date OR firma_GBMitarbeiter.Firmenaustritt IS NULL)
				AND firma_GBMitarbeiter.Firmeneintritt <= date
				AND (firma_GBMitarbeiter.Elternzeit_von IS NULL OR firma_GBMitarbeiter.Elternzeit_von > date OR firma_GBMitarbeiter.Elternzeit_bis IS NULL OR firma_GBMitarbeiter.Elternzeit_bis < date)
				AND (firma_GBMitarbeiter.gesperrt IS NULL OR firma_GBMitarbeiter.gesperrt > date)
				AND (
					datepart(weekday,date)=1 AND SollStd_MO>0
					OR datepart(weekday,date)=2 AND SollStd_DI>0
					OR datepart(weekday,date)=3 AND SollStd_MI>0
					OR datepart(weekday,date)=4 AND SollStd_DO>0
					OR datepart(weekday,date)=5 AND SollStd_FR>0
					OR datepart(weekday,date)=6 AND SollStd_SA>0
					OR datepart(weekday,date)=7 AND SollStd_SO>0)
			) mitarbeiter
			left JOIN (SELECT DISTINCT #Mitarbeiter, cast(Datum as date) Datum FROM GBTagezeile) GBTagezeile ON Mitarbeiter.ID=GBTagezeile.#Mitarbeiter AND cast(GBTagezeile.Datum as date)=mitarbeiter.date
			join GBMitarbeiter on GBMitarbeiter.ID=mitarbeiter.ID AND GBMitarbeiter.Tagebuchpflicht = 1
			join GBAdresse on gbadresse.ID=#Adresse
			) fehlend
			where fehlend.Wert = 1
			order by fehlend.AName desc, fehlend.Datum
";

		public FehlendeTagebücher(IDataContext dataContext)
			: base(dataContext)
		{
			SqlSource = selectFehlendeTagebücher;
		}
	}
}
