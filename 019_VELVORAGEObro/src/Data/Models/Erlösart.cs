/*
 * Change-tracking model over one gberlösart row. Each setter first compares the new value with the
 * current one and returns if they match. Otherwise it writes the value into the underlying DataRow
 * and raises PropertyChanged. Strings are compared ordinally, so a change in letter case alone
 * counts as a change. Nullable values use Nullable.Equals, so null to null is treated as no
 * change.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;

namespace VELVORA.GEObüro.Data.Models
{
	internal class Erlösart : DataRowItem, IDataRow
	{
		public int Id
		{
			get => GetValue<int>();
			set
			{
				if (Id == value)
					return;

				SetValue(value);
				OnPropertyChanged(nameof(Id));
			}
		}

		public string Kapitel
		{
			get => GetValue<string>();
			set
			{
				if (String.Equals(Kapitel, value, StringComparison.Ordinal))
					return;

				SetValue(value);
				OnPropertyChanged(nameof(Kapitel));
			}
		}

		public int GeoKonto
		{
			get => GetValue<int>();
			set
			{
				if (GeoKonto == value)
					return;

				SetValue(value);
				OnPropertyChanged(nameof(GeoKonto));
			}
		}

		/// <summary>
		/// Reads and writes the "#Konto" column, which ErlösartenQuery fills from gbkonto.ID
		/// through its left join; it is null when no account matches.
		/// </summary>
		public int? KontoId
		{
			get => GetValue<int?>("#Konto");
			set
			{
				if (Nullable.Equals(KontoId, value))
					return;

				SetValue("#Konto", value);
				OnPropertyChanged(nameof(KontoId));
			}
		}

		public string Buchungstyp
		{
			get => GetValue<string>();
			set
			{
				if (String.Equals(Buchungstyp, value, StringComparison.Ordinal))
					return;

				SetValue(value);
				OnPropertyChanged(nameof(Buchungstyp));
			}
		}

		public string Text
		{
			get => GetValue<string>();
			set
			{
				if (String.Equals(Text, value, StringComparison.Ordinal))
					return;

				SetValue(value);
				OnPropertyChanged(nameof(Text));
			}
		}

		public int? Farbe
		{
			get => GetValue<int?>();
			set
			{
				if (Nullable.Equals(Farbe, value))
					return;

				SetValue(value);
				OnPropertyChanged(nameof(Farbe));
			}
		}

		/// <summary>
		/// Wraps an existing row, so values are read from and written straight to that row.
		/// </summary>
		public Erlösart(System.Data.DataRow dataRow)
			: base(dataRow)
		{
		}
	}
}
