/*
 * Change-tracking model over one GBErlöskonto row. Its setters skip writes and notifications when
 * the value is unchanged, and otherwise write to the row and raise PropertyChanged. BuchungsartId
 * is stored in the "Buchungsart" column and KontoId in the "#Konto" column. Erlöskonten sets both
 * when it derives an account from an Erlösart.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;

namespace VELVORA.GEObüro.Data.Models
{
	internal class Erlöskonto : DataRowItem, IDataRow
	{
		public Guid Guid
		{
			get => GetValue<Guid>();
			set
			{
				if (Guid == value)
					return;

				SetValue(value);
				OnPropertyChanged(nameof(Guid));
			}
		}

		public string Name
		{
			get => GetValue<string>();
			set
			{
				// Ordinal comparison, so a name differing only in letter case is written and
				// notified.
				if (String.Equals(Name, value, StringComparison.Ordinal))
					return;

				SetValue(value);
				OnPropertyChanged(nameof(Name));
			}
		}

		public int BuchungsartId
		{
			get => GetValue<int>("Buchungsart");
			set
			{
				if (BuchungsartId == value)
					return;

				SetValue("Buchungsart", value);
				OnPropertyChanged(nameof(BuchungsartId));
			}
		}

		public int? KontoId
		{
			get => GetValue<int?>("#Konto");
			set
			{
				// Nullable.Equals treats null to null as unchanged, so clearing an already empty
				// account raises no event.
				if (Nullable.Equals(KontoId, value))
					return;

				SetValue("#Konto", value);
				OnPropertyChanged(nameof(KontoId));
			}
		}

		public Erlöskonto(System.Data.DataRow dataRow)
			: base(dataRow)
		{
		}
	}

}
