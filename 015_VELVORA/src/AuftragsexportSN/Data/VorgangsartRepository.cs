/*
 * Holds one order's Vorgang rows in the base dataTable and answers two questions: which distinct
 * short names occur, and the latest Frist among given short names. AuftragId passes straight
 * through to the shared VorgangsartQuery.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.AuftragsexportSN.Data
{
	public class VorgangsartRepository : DataTableRepository
	{
		private readonly VorgangsartQuery vorgangsartQuery;

		public VorgangsartRepository(IDbConnector connector, VorgangsartQuery query) : base(connector, query)
		{
			this.vorgangsartQuery = query;
		}

		public int AuftragId
		{
			get => vorgangsartQuery.AuftragId;
			set
			{
				// An unchanged Id returns early, so no change notification is raised for it.
				if (AuftragId == value)
				{
					return;
				}
				vorgangsartQuery.AuftragId = value;
				NotifyPropertyChanged(nameof(AuftragId));
			}
		}
		
		/// <summary>
		/// Liefert alle neu festgelegten Kurznamen in der Liste
		/// ohne Duplikate
		/// </summary>
		/// <returns></returns>
		public IReadOnlyCollection<string> GetKurznamen()
		{
			// A DBNull Kurzname turns into "" and is filtered out. Distinct uses case-sensitive
			// ordinal comparison, so "ab" and "AB" are both kept, even though the Frist lookup
			// treats them as one.
			IEnumerable<string> kurznamen = dataTable.Rows
				.Cast<DataRow>()
				.Select(r => r["Kurzname"]?.ToString())
				.Where(k => !string.IsNullOrEmpty(k))
				.Distinct();
			return kurznamen.ToList();
		}



		/// <summary>
		/// Liefert für die übergebenen Kurzname das neueste (max.) Enddatum aus der Datebank
		/// </summary>
		public DateTime? GetLatestEndeDatumForKurznamen(IEnumerable<string> kurznamen)
		{
			// Input names are trimmed, and blank ones are dropped before the case-insensitive set
			// is built. For example, [" ab ", "", "CD"] becomes {ab, CD}, which matches rows named
			// "AB" or "cd". Row values are not trimmed, so a stored " ab" does not match.
			HashSet<string> validKurznamen =
				new HashSet<string>(
					GetValideKurznamen(kurznamen),
					StringComparer.OrdinalIgnoreCase
				);

			IEnumerable<DataRow> rows = GetRowsByKurznamen(validKurznamen);

			// Max over DateTime? skips nulls and returns null when no row matches or every Frist
			// is empty.
			return GetFristDaten(rows)
				.Max();

		}

		// --- Comand/Query SIDE METHOD(s) ------------------------------------
		private IEnumerable<string> GetValideKurznamen(IEnumerable<string> kurznamen)
		{
			return kurznamen
					.Where(IsValidKurzname)
					.Select(TrimKurzname);
		}

		// --- Helper METHOD(s) -----------------------------------------------
		private string TrimKurzname(string kurzname)
		{
			return kurzname.Trim();
		}

		private bool IsValidKurzname(string kurzname)
		{
			return !string.IsNullOrWhiteSpace(kurzname);
		}

		private IEnumerable<DataRow> GetRowsByKurznamen(HashSet<string> kurznamen)
		{
			return dataTable
					.Rows
					.Cast<DataRow>()
					.Where(r => kurznamen.Contains(r["Kurzname"]?.ToString() ?? string.Empty));
		}

		private IEnumerable<DateTime?> GetFristDaten(IEnumerable<DataRow> rows)
		{
			return rows
					.Select(GetFrist)
					.Where(HasValue)
					.Select(ConvertToDateTime);
		}

		private DateTime? ConvertToDateTime(object v)
		{
			// Convert.ToDateTime accepts DateTime values and parses strings with the current
			// culture. It throws for values it cannot convert.
			return Convert.ToDateTime(v);
		}

		/// <summary>
		/// Liefert das DataRow mit dem übergebenen Kurznamen
		/// </summary>
		/// <param name="kurzname"></param>
		/// <returns></returns>
		private DataRow GetRowByKurzname(string kurzname)
		{
			return dataTable.Rows
					.Cast<DataRow>()
					.FirstOrDefault(r => IsKurznameMatch(r, kurzname));
		}

		private bool IsKurznameMatch(DataRow row, string kurzname)
		{
			// Compares while ignoring case; a DBNull Kurzname becomes "" and so matches only an
			// empty name.
			return string.Equals(row["Kurzname"]?.ToString(), kurzname, StringComparison.OrdinalIgnoreCase);
		}

		private object GetFrist(DataRow row)
		{
			return GetColumnValue(row, "Frist");
		}

		private object GetColumnValue(DataRow row, string columnName)
		{
			// A null row yields null. A missing column throws from the DataRow indexer.
			return row?[columnName];
		}

		private bool HasValue(object value)
		{
			// Both null and DBNull are excluded, so ConvertToDateTime receives only real values.
			return value != null && value != DBNull.Value;
		}
	}
}
