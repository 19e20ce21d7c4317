using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Kurzarbeitübersicht
{
	/// <summary>
	/// One row per employee and day of the month of Datum, for employees with short-time work in
	/// that month: target hours less holiday, short-time hours, working hours, holiday and the
	/// share of short-time work in percent.
	/// </summary>
	public class KurzarbeitübersichtQuery : ISelectQuery
	{
		private DateTime datum = DateTime.Today;

		/// <summary>
		/// Any day of the month shown; only the month counts.
		/// </summary>
		public DateTime Datum
		{
			get => datum;
			set => datum = new DateTime(value.Year, value.Month, 1);
		}

		/// <summary>
		/// The first day of the month and the first day of the next month; the range is half-open.
		/// </summary>
		public IEnumerable<object> Parameters => new object[] { Datum, Datum.AddMonths(1) };

		public string Select => @"
SELECT
	#Mitarbeiter,
	SV_Nummer,
	Datum,
	Sollstunden,
	Kurzarbeit,
	Arbeitsstunden,
	Urlaub,
	CASE WHEN Sollstunden <> 0 THEN Kurzarbeit / Sollstunden * 100 END [% KA]
FROM
(
SELECT
	z.#Mitarbeiter,
	z.SV_Nummer,
	z.Datum,
	(MAX(z.Sollstunden) - SUM(z.Urlaub)) Sollstunden,
	SUM(z.Kurzarbeit) Kurzarbeit,
	SUM(z.Arbeitsstunden) Arbeitsstunden,
	SUM(z.Urlaub) Urlaub
FROM
(
	SELECT
		s.#Mitarbeiter,
		GBMitarbeiter.SV_Nummer,
		CAST(s.Datum AS date) Datum,
		s.Sollstunden,
		CASE WHEN t.#Tätigkeitsart=256 THEN t._Ist#Dauer ELSE 0 END Kurzarbeit,
		CASE WHEN t.#Tätigkeitsart NOT IN (5,256) THEN t._Ist#Dauer ELSE 0 END Arbeitsstunden,
		CASE WHEN t.#Tätigkeitsart=1 THEN t._Ist#Dauer ELSE 0 END Urlaub,
		SUM(CASE WHEN t.#Tätigkeitsart=256 THEN t._Ist#Dauer ELSE 0 END) OVER (PARTITION BY s.#Mitarbeiter) SumKurzarbeit
	FROM GBTagestamm s
	LEFT JOIN GBTagezeile t ON t.#Mitarbeiter=s.#Mitarbeiter AND CAST(t.Datum AS date)=CAST(s.Datum AS date)
	" + GBTagezeile.GetFilterForAbzurechnendeStunden("t") + @"
	JOIN GBMitarbeiter ON s.#Mitarbeiter=GBMitarbeiter.ID
	WHERE s.Datum >= ? AND s.Datum < ?
) z
WHERE z.SumKurzarbeit > 0
GROUP BY z.#Mitarbeiter, z.SV_Nummer, z.Datum
) y
";

		public string TableSelect => null;
	}
}
