/*
 * Reads Kurzname and Frist values from the base table loaded for the current AuftragId. It offers
 * distinct short names and the latest Frist among rows whose short name is in a given set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Repositories
{
	public class VorgangsartRepository : DataTableRepository
	{
		private readonly VorgangsartQuery vorgangsartQuery;

		public VorgangsartRepository(IDbConnector connector, VorgangsartQuery query) : base(connector, query)
		{
			vorgangsartQuery = query;
		}

		public int AuftragId
		{
			get => vorgangsartQuery.AuftragId;
			set
			{
				// The setter forwards to the query and notifies only on an actual change; a reload
				// is needed before the table reflects the new id.
				if (AuftragId == value)
					return;
				vorgangsartQuery.AuftragId = value;
				OnPropertyChanged(nameof(AuftragId));
			}
		}

		public IReadOnlyCollection<string> GetKurznamen()
		{
			// Null and empty names are dropped. Distinct is case-sensitive and keeps first-seen
			// order.
			return (from DataRow r in dataTable.Rows
					select r["Kurzname"]?.ToString() into k
				   where !string.IsNullOrEmpty(k)
				   select k).Distinct().ToList();
		}

		public DateTime? GetLatestEndeDatumForKurznamen(IEnumerable<string> kurznamen)
		{
			// Input names are trimmed and matched without regard to case, while row values are
			// compared as stored. When no matching row has a Frist, Max over the nullable dates
			// returns null.
			var set = new HashSet<string>(GetValideKurznamen(kurznamen),StringComparer.OrdinalIgnoreCase);
			var rows = GetRowsByKurznamen(set);

			return GetFristDaten(rows).Max();
		}

		private IEnumerable<string> GetValideKurznamen(IEnumerable<string> kurznamen)
		{
			return kurznamen.Where(IsValidKurzname).Select(TrimKurzname);
		}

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
			return from DataRow r in dataTable.Rows
				   where HasMatchingKurzname(kurznamen, r)
				   select r;
		}

		private bool HasMatchingKurzname(HashSet<string> kurznamen, DataRow r)
		{
			return kurznamen.Contains(r["Kurzname"]?.ToString() ?? String.Empty);
		}

		private IEnumerable<DateTime?> GetFristDaten(IEnumerable<DataRow> rows)
		{
			return rows.Select(GetFrist)
				.Where(HasValue)
				.Select(ConvertToDateTime);
		}

		private DateTime? ConvertToDateTime(object v)
		{
			// Any non-null, non-DBNull Frist value that Convert.ToDateTime cannot convert throws.
			return Convert.ToDateTime(v);
		}

		private object GetFrist(DataRow row)
		{
			return GetColumnValue(row, "Frist");
		}

		private object GetColumnValue(DataRow row, string columnName)
		{
			return row?[columnName];
		}

		private bool HasValue(object value)
		{
			return value != null && value != DBNull.Value;
		}
	}
}
