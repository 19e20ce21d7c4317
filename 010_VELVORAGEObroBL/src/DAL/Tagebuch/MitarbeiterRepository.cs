/*
 * Reads single values about one employee from GBMitarbeiter and its joined tables through the
 * injected IDbConnector. Each method builds one SQL statement, with the ID written into the text,
 * and returns a scalar or a row. GetSollStd first looks for a per-day value in GBTagestamm and
 * otherwise falls back to the weekday column of the employee row. IsAusgewertet builds on
 * GetAusgewertetBis. The class keeps no state beyond its two dependencies, so its methods can be
 * called in any order.
 */
using System;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL.Tagebuch
{
    public class MitarbeiterRepository
	{
		private readonly IDbConnector connector;
		private readonly IAdressDataManager adressDataManager;

		public MitarbeiterRepository(IDbConnector connector, IAdressDataManager adressDataManager)
		{
			this.adressDataManager = adressDataManager;
			this.connector = connector;
		}

		/// <summary>
		/// Target hours come from the day record first; the date goes in as an OleDb parameter
		/// while the employee ID is embedded in the SQL text.
		/// </summary>
		public float GetSollStd(int mitarbeiterId, DateTime datum)
		{
			string sql = $@"/* MitarbeiterRepository->GetSollStd */
Select Sollstunden
from GBTagestamm
where #Mitarbeiter = {mitarbeiterId} AND Datum = ?";

			var result = connector.ExecuteScalar<float?>(sql, datum);
			// When the day query yields null, the weekday column is read instead. For example, a
			// Wednesday with no day value reads SollStd_MI from the employee row.
			if (result != null)
				return (float)result;

			sql = $@"/* MitarbeiterRepository->GetSollStd */
Select {GetMitarbeiterTagesSollSpaltenName(datum)}
from GBMitarbeiter
where ID = {mitarbeiterId}";

			return connector.ExecuteScalar<float>(sql);
		}
		/// <summary>
		/// Turns the date's weekday into the matching GBMitarbeiter column name. Sunday and the
		/// default branch both give SollStd_SO, so a cast value outside the seven weekdays also
		/// lands on the Sunday column.
		/// </summary>
		private string GetMitarbeiterTagesSollSpaltenName(DateTime datum)
		{
			const string sollstundenColumn = "SollStd_";

			switch (datum.DayOfWeek)
			{
				case DayOfWeek.Monday:
					return sollstundenColumn + "MO";
				case DayOfWeek.Tuesday:
					return sollstundenColumn + "DI";
				case DayOfWeek.Wednesday:
					return sollstundenColumn + "MI";
				case DayOfWeek.Thursday:
					return sollstundenColumn + "DO";
				case DayOfWeek.Friday:
					return sollstundenColumn + "FR";
				case DayOfWeek.Saturday:
					return sollstundenColumn + "SA";
				case DayOfWeek.Sunday:
				default:
					return sollstundenColumn + "SO";
			}
		}
		
		public decimal GetKostenProStunde(int mitarbeiterId)
		{
			var sql = $@"/* MitarbeiterRepository->GetKostenProStunde */
Select KostenProStd
from GBMitarbeiter
where ID = {mitarbeiterId}";

			return connector.ExecuteScalar<decimal>(sql);
		}

		/// <summary>
		/// Prüft ob der Mitarbeiter am gegebenen Datum im recordset GBStunden steht und damit
		/// ausgewertet ist.
		/// </summary>
		public bool IsAusgewertet(DateTime datum, int mitarbeiterId)
		{
			var ausgewertetBis = GetAusgewertetBis(mitarbeiterId);

			// A null AusgewertetBis makes the lifted comparison false, so an employee with no
			// evaluation date never counts as evaluated. The time parts are compared as well, so a
			// datum later in the day than AusgewertetBis on the same date gives false.
			return ausgewertetBis >= datum;
		}

		/// <summary>
		/// Gibt das Datum zurück bis zu welchem Mitarbeiterstunden in *tbl_GBStunden* und *GBLohn* hinterlegt sind.
		/// </summary>
		public DateTime? GetAusgewertetBis(int mitarbeiterId)
		{
			var sql = $@"/* MitarbeiterRepository->GetAusgewertetBis */
select
	AusgewertetBis
from GBMitarbeiter
where ID={mitarbeiterId}";
			return connector.ExecuteScalar<DateTime?>(sql);
		}

		public string GetMitarbeiterName(int id)
		{
			// The inner isnull leaves out the comma when Vorname is null, so the result is just
			// the Nachname. The outer isnull puts in the FirmaOhneLF text when the whole name is
			// null. That text is inserted verbatim, so it must be a valid SQL expression. The
			// inner join returns nothing for an employee without an address row.
			var sql = $@"/* MitarbeiterRepository->GetMitarbeiterName */
SELECT isnull (Nachname + isnull(', ' + Vorname, ''), {adressDataManager.FirmaOhneLF})
FROM GBMitarbeiter
join GBAdresse ON GBMitarbeiter.#Adresse=GBAdresse.ID 
WHERE GBMitarbeiter.ID={id}";
			return connector.ExecuteScalar<string>(sql);
		}

		public int GetMitarbeiterPersonalNr(int id)
		{
			var sql = $@"/* MitarbeiterRepository->GetMitarbeiterPersonalNr */
SELECT Personalnr
FROM GBMitarbeiter
WHERE GBMitarbeiter.ID={id}";
			return connector.ExecuteScalar<int>(sql);
		}

		/// <summary>
		/// Gibt den Namen der Abteilung des Mitarbeiters (in GBMitarbeiter) zurück.
		/// </summary>
		public string GetAbteilungsnamen(int mitarbeiterId)
		{
			var sql = $@"/* MitarbeiterRepository->GetAbteilungsnamen */
select a.Name 
from gbmitarbeiter m
join GBAbteilung a on a.ID=m.#Abteilung
where m.id={mitarbeiterId}
";
			return connector.ExecuteScalar<string>(sql);
		}

		/// <summary>
		/// Gibt den Kurznamen der Mitarbeitergruppe des Mitarbeiters (in GBMitarbeiter) zurück.
		/// </summary>
		public string GetMitarbeitergruppenKurzname(int mitarbeiterId)
		{
			var sql = $@"/* MitarbeiterRepository->GetMitarbeitergruppenKurzname */
select g.Kurzname
from gbmitarbeiter m
join GBMitarbeitergruppe g on g.id = m.#Mitarbeitergruppe
where m.id={mitarbeiterId};
";
			return connector.ExecuteScalar<string>(sql);
		}

		/// <summary>
		/// Loads the complete employee row into a new in-memory DataTable. The row stays usable
		/// after the adapter is disposed. When no row has this ID, Rows[0] throws an
		/// IndexOutOfRangeException.
		/// </summary>
		public System.Data.DataRow GetRow(int mitarbweiterId)
		{
			var sql = $@"/* MitarbeiterRepository->GetRow */
SELECT *
FROM GBMitarbeiter
WHERE ID={mitarbweiterId};";

			using (OleDbDataAdapter adapter = connector.CreateDataAdapter(sql))
			{
				var dataTable = new System.Data.DataTable();
				adapter.Fill(dataTable);

				return dataTable.Rows[0];
			}
		}

		public float GetÜberstundensaldo(int mitarbeiterId)
		{
			var sql = $@"/* MitarbeiterRepository->GetÜberstundensaldo */
select
	Überstundensaldo
from GBMitarbeiter
where ID={mitarbeiterId}";
			return connector.ExecuteScalar<float>(sql);
		}
	}
}
