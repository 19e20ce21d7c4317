/*
 * Board item for one Vorgang row. It reads and writes the row's columns through the base class's
 * GetValue/SetValue. Writable properties ignore unchanged values and raise property change only on
 * a real change. The overrides decide which date the base class treats as the item's date and due
 * date, and when the age and creation markers show.
 */
using System;
using VELVORA.GEObüro.Aufgaben.Dal;

namespace VELVORA.GEObüro.Auftragsboard.Dal
{
	public class AuftragsboardItem : BaseAufgabeItem, IAuftragsboardItem
	{
		public AuftragsboardItem(System.Data.DataRow row)
			: base(row)
		{
		}

		public int AuftragId
		{
			get => GetValue<int>("#Auftrag");
			set
			{
				// The equality check prevents a redundant write and a redundant change
				// notification.
				if (AuftragId == value)
				{
					return;
				}

				SetValue("#Auftrag", value);
				OnPropertyChanged(nameof(AuftragId));
			}
		}

		public int VorgangsartId
		{
			get => GetValue<int>("#Vorgangsart");
			set
			{
				if (VorgangsartId == value)
				{
					return;
				}

				SetValue("#Vorgangsart", value);
				OnPropertyChanged(nameof(VorgangsartId));
			}
		}

		public DateTime? Datum
		{
			get => GetValue<DateTime?>();
			set
			{
				// Nullable.Equals treats two nulls as equal, so setting null over null does
				// nothing.
				if (Nullable.Equals(Datum, value))
				{
					return;
				}

				SetValue(value);
				OnPropertyChanged(nameof(Datum));
			}
		}

		public DateTime? Geplant
		{
			get => GetValue<DateTime?>();
			set
			{
				if (Nullable.Equals(Geplant, value))
				{
					return;
				}

				SetValue(value);
				OnPropertyChanged(nameof(Geplant));
			}
		}

		public DateTime? Ende
		{
			get => GetValue<DateTime?>();
			set
			{
				if (Nullable.Equals(Ende, value))
				{
					return;
				}

				SetValue(value);
				OnPropertyChanged(nameof(Ende));
			}
		}

		public int Sortierung
		{
			get => GetValue<int>();
		}

		public string Vorgangsart
		{
			get => GetValue<string>();
		}

		public int? VorgangsartFarbe
		{
			get => GetValue<int?>();
		}

		/// <summary>
		/// A missing project is returned as an empty string, not null.
		/// </summary>
		public string Projekt
			=> GetValue<string>() ?? "";

		public string Auftragsart
		{
			get => GetValue<string>();
		}

		public int? AuftragsartFarbe
		{
			get => GetValue<int?>();
		}

		/// <summary>
		/// The actual date takes priority and the planned date is the fallback. Both null gives
		/// null.
		/// </summary>
		protected override DateTime? GetDatum()
			=> Datum ?? Geplant;

		/// <summary>
		/// False only when a planned date exists and no actual date has been set yet. ShowErstellt
		/// follows the same rule.
		/// </summary>
		protected override bool ShowAlt()
			=> Geplant == null || Datum != null;

		protected override bool ShowErstellt()
			=> ShowAlt();

		/// <summary>
		/// The due date falls back to the planned date when Fällig_am is null.
		/// </summary>
		protected override DateTime? GetFälligDatum()
			=> Fällig_am ?? Geplant;

		public string Lagerort
			=> GetValue<string>() ?? "";
	}
}
