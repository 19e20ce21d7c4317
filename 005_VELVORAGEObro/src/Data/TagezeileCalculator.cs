/*
 * Computes labour costs for diary lines from a DataTable of GBMitarbeiter rows, either loaded from
 * the database or passed in by the caller. For a modified line, GetKosten uses the hourly rate
 * implied by the line's original cost and hours. Otherwise, or when that rate cannot be computed,
 * it falls back to the employee's KostenProStd. Info activity types cost zero in both paths.
 * GetAusgewertet tells whether a date is covered by the employee's AusgewertetBis.
 */
using System;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL.Tagebuch;

namespace VELVORA.GEObüro.Data
{
	public class TagezeileCalculator
	{
		private readonly DataTable mitarbeiter;
		private readonly TätigkeitsartRepository tätigkeitsartRepository;

		public TagezeileCalculator(TätigkeitsartRepository tätigkeitsartRepository)
		{
			this.tätigkeitsartRepository = tätigkeitsartRepository;
			mitarbeiter = new DataTable();
			using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter("Select " +
				"SollStd_SO, SollStd_MO, SollStd_DI, SollStd_MI, SollStd_DO,SollStd_FR,SollStd_SA, ID, KostenProStd, AusgewertetBis,#Mitarbeitergruppe,#Benutzer " +
				"from GBMitarbeiter"))
			{
				adapter.Fill(mitarbeiter);
			}
		}
		public TagezeileCalculator(
			DataTable mitarbeiter,
			TätigkeitsartRepository tätigkeitsartRepository)
		{
			this.mitarbeiter = mitarbeiter;
			this.tätigkeitsartRepository = tätigkeitsartRepository;
		}

		public decimal GetKosten(int mitarbeiterID, DataRow tagezeileRow, string spaltenNameKosten, string spaltenNameStunden, decimal stunden)
		{
			int tätigkeitsartId = GetTätigkeitsartId(tagezeileRow);
			// Example: a modified line originally costing 80 for 2 hours gives a rate of 40, so 3
			// new hours cost 120 whatever the employee's current rate is.
			decimal? stundensatz = TryCalcStundensatzVonTagezeileOrNull(tagezeileRow, spaltenNameKosten, spaltenNameStunden, tätigkeitsartId);
			return (stundensatz ?? GetKostenProStunde(mitarbeiterID, tätigkeitsartId)) * stunden;
		}

		private decimal? TryCalcStundensatzVonTagezeileOrNull(DataRow tagezeileRow, string spaltenNameKosten, string spaltenNameStunden, int tätigkeitsartId)
		{
			// Only modified rows are recalculated from their original values; all other states use
			// the employee's rate.
			if(tagezeileRow.RowState != DataRowState.Modified)
				return null;

			return CalcStundensatzVonTagezeileOrNull(tagezeileRow, spaltenNameKosten, spaltenNameStunden, tätigkeitsartId);
		}

		private int GetTätigkeitsartId(DataRow tagezeileRow)
		{
			return Convert.ToInt32(tagezeileRow["#Tätigkeitsart"]);
		}

		private decimal? CalcStundensatzVonTagezeileOrNull(DataRow tagezeileRow, string spaltenNameKosten, string spaltenNameStunden, int tätigkeitsartId)
		{
			if (IsInfoTätigkeitsart(tätigkeitsartId))
				return 0;

			// Zero original hours, DBNull values or a missing column land in the catch. They
			// return null, which falls back to the employee's rate.
			try
			{
				decimal kosten = Convert.ToDecimal(tagezeileRow[spaltenNameKosten, DataRowVersion.Original]);
				decimal stunden = Convert.ToDecimal(tagezeileRow[spaltenNameStunden, DataRowVersion.Original]);
				return kosten / stunden;
			}
			catch { }
			return null;
		}

		private bool IsInfoTätigkeitsart(int tätigkeitsartId)
		{
			return tätigkeitsartRepository.IsInfo(tätigkeitsartId);
		}

		public decimal GetKostenProStunde(int mitarbeiterID, int tätigkeitsartId)
		{
			if (IsInfoTätigkeitsart(tätigkeitsartId))
				return decimal.Zero;

			decimal result = 0;
			// An employee missing from the table, or a KostenProStd that is not a decimal (such as
			// DBNull), yields 0.
			DataRow[] foundRows = mitarbeiter.Select("ID=" + mitarbeiterID.ToString());
			if(foundRows.Length > 0)
			{
				object value = foundRows[0]["KostenProStd"];
				if(value is decimal)
				{
					result = (decimal)value;
				}
			}
			return result;
		}

		public bool GetAusgewertet(int mitarbeiterID, DateTime datum)
		{
			DataRow[] foundRows = mitarbeiter.Select("ID=" + mitarbeiterID.ToString());
			if(foundRows.Length > 0)
			{
				// DBNull becomes null through 'as', so an unset AusgewertetBis counts as not
				// evaluated.
				DateTime? ausgewertet = foundRows[0]["AusgewertetBis"] as DateTime?;
				if(ausgewertet.HasValue)
				{
					// The comparison includes the time of day, so AusgewertetBis at midnight does
					// not cover a later time on the same day.
					return ausgewertet >= datum;
				}
				return false;
			}
			return false;
		}
	}
}
