/*
 * Counts recent activity per address and per order for two management tables. Each constructor
 * fills a SQL template with localized category labels. In the template, every UNION ALL branch
 * counts rows of one table grouped by the address or order key, and the outer query joins the
 * counts to GBAdresse or GBAuftrag. The seven-day window is computed on SQL Server from
 * SYSDATETIMEOFFSET converted to Central European time, so it does not depend on the client clock.
 * Labels pass through SqlText before going into quoted literals, and Execute is set to a fixed
 * target name.
 */
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using System;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
	/// <summary>
	/// Yields one row per address and activity category with at least one match, with the category
	/// label, a customer display expression aliased Kunde, the count, Kurzname and the address id.
	/// </summary>
	public class AdressAktivitäten : TableManagementDescription
	{
		/// <summary>
		/// The print-list branch has no date filter and counts every row with drucken=1. Payments
		/// are bookings with #Buchungsart=-1, linked to an address through GBRechnung and
		/// GBVorgang. The inner join drops counts for ids with no GBAdresse row. Example: an
		/// address with 3 Vorgang rows in the last 7 days and 2 pending print rows gives two rows,
		/// the Vorgang label with 3 and the Drucken label with 2.
		/// </summary>
		const string select = @"SELECT Name,{0} Kunde,Anzahl, Kurzname, gbadresse.ID AS #Adresse

FROM(

Select '{1}' Name,#Adresse, COUNT(ID) Anzahl
FROM GBVorgang
where Datum between Dateadd(DAY,-7,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AND CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND #Adresse IS NOT NULL
group by #Adresse

union all

Select '{2}' Name,#Adresse, COUNT(ID) Anzahl
FROM GBDruckliste
where #Adresse IS NOT NULL AND drucken=1
group by #Adresse

union all

Select '{3}' Name,#Adresse, COUNT(ID) Anzahl
FROM GBÜberweisung
where Ausgeführt between Dateadd(DAY,-7,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AND CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND #Adresse IS NOT NULL
group by #Adresse

union all

select '{4}' Name, #Adresse,  COUNT(GBBuchung.ID) Anzahl
from GBBuchung
join GBRechnung on GBRechnung.ID = GBBuchung.#Rechnung
join GBVorgang on GBRechnung.#Vorgang= GBVorgang.ID
where GBBuchung.Datum between Dateadd(DAY,-7,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AND CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND #Adresse IS NOT NULL
AND GBBuchung.#Buchungsart=-1
group by #Adresse

) a
join GBAdresse on GBAdresse.ID=a.#Adresse
";

		public AdressAktivitäten(IDataContext dataContext) : base(dataContext)
		{
			// Placeholder {0} receives a SQL expression and is inserted unescaped, while {1} to
			// {4} sit inside quotes and go through SqlText; the argument order must match the
			// placeholder numbers in the template.
			this.SqlSource = String.Format(select, new AdressDataManager().FirmaOderPersonOhneLF,
				SqlText(ml.ml_string(1622, "Vorgang")),
				SqlText(ml.ml_string(1154, "Drucken")),
				SqlText(ml.ml_string(1232, "Überweisungen")),
				SqlText(ml.ml_string(12273, "Einzahlungen")));
			this.Execute = "Adresse";
		}

		/// <summary>
		/// Doubling single quotes keeps a translated label containing an apostrophe from ending the
		/// SQL literal early. A null label stays null, and String.Format renders it as an empty
		/// string, giving ''.
		/// </summary>
		private static string SqlText(string value) => value?.Replace("'", "''");
	}

	/// <summary>
	/// Yields one row per order and activity category, with the label, the order Nummer, the count
	/// and the order id.
	/// </summary>
	public class AuftragsAktivitäten : TableManagementDescription
	{
		/// <summary>
		/// Hours count only day-sheet lines whose activity type has Info = 0. Appointments are
		/// windowed on their geändert column rather than Datum. Print-list rows are counted without
		/// any date limit. Order ids with no GBAuftrag row drop out of the result.
		/// </summary>
		const string select = @"
SELECT a.Name,firma_GBAuftrag.Nummer,a.Anzahl, firma_GBAuftrag.ID as #Auftrag
FROM(

Select '{0}' Name,#Auftrag, COUNT(ID) Anzahl
FROM GBVorgang
where Datum between Dateadd(DAY,-7,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AND CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND #Auftrag IS NOT NULL
group by #Auftrag

union all

Select '{1}' Name,#Auftrag, COUNT(GBTagezeile.ID) Anzahl
FROM GBTagezeile
/* VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden */
JOIN GBTätigkeitsart infoFilter ON infoFilter.ID=GBTagezeile.#Tätigkeitsart AND infoFilter.Info = 0
where Datum between Dateadd(DAY,-7,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AND CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND #Auftrag IS NOT NULL
group by #Auftrag

union all

Select '{2}' Name,#Auftrag, COUNT(ID) Anzahl
FROM GBNebenkosten
where Datum between Dateadd(DAY,-7,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AND CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND #Auftrag IS NOT NULL
group by #Auftrag

union all

Select '{3}' Name,#Auftrag, COUNT(ID) Anzahl
FROM GBTermin
where GBTermin.geändert between Dateadd(DAY,-7,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AND CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND #Auftrag IS NOT NULL
group by #Auftrag

union all

Select '{4}' Name,#Auftrag, COUNT(ID) Anzahl
FROM GBDruckliste
where #Auftrag IS NOT NULL AND drucken = 1
group by #Auftrag

union all

Select '{5}' Name,#Auftrag, COUNT(ID) Anzahl
FROM GBRechnung
where Datum between Dateadd(DAY,-7,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AND CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AND #Auftrag IS NOT NULL
group by #Auftrag

) a
join GBAuftrag firma_GBAuftrag on firma_GBAuftrag.ID=a.#Auftrag";

		public AuftragsAktivitäten(IDataContext dataContext) : base(dataContext)
		{
			// The arguments fill {0} to {5} in this order, so a new branch in the template needs a
			// matching argument at the same position.
			this.SqlSource = String.Format(select,
				SqlText(ml.ml_string(1622, "Vorgang")),
				SqlText(ml.ml_string(153, "Stunden")),
				SqlText(ml.ml_string(33, "Nebenkosten")),
				SqlText(ml.ml_string(1022, "Termin")),
				SqlText(ml.ml_string(1154, "Drucken")),
				SqlText(ml.ml_string(142, "Rechnungen")));
			this.Execute = "Auftrag";
		}

		private static string SqlText(string value) => value?.Replace("'", "''");
	}
}
