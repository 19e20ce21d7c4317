using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.ManagementCockpit
{
	/// <summary>
	/// The period of the overview page: one of the predefined ranges relative to today, or a
	/// custom range. Von and Bis are whole days, Bis included.
	/// </summary>
	public class DateRangeController : INotifyPropertyChanged
	{
		public enum DateRange
		{
			LfdMonat,
			Vormonat,
			LdfJahr,
			Vorjahr,
			Custom
		}

		private readonly Func<DateTime> heute;
		private DateRange selectedRange;
		private DateTime customVon;
		private DateTime customBis;
		private (DateRange range, DateTime von, DateTime bis)? stored;

		public DateRangeController() : this(() => DateTime.Today)
		{
		}

		public DateRangeController(Func<DateTime> heute)
		{
			this.heute = heute;
			customVon = customBis = heute().Date;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public DateRange SelectedRange
		{
			get => selectedRange;
			set
			{
				if (selectedRange == value)
					return;
				selectedRange = value;
				OnRangeChanged();
			}
		}

		public DateTime Von => GetRange().von;

		public DateTime Bis => GetRange().bis;

		public string DisplayText => $"{Von:d} - {Bis:d}";

		/// <summary>
		/// Sets the bounds of the custom range and selects the given range.
		/// </summary>
		public void SetDateRange(DateTime von, DateTime bis, DateRange range)
		{
			customVon = von.Date;
			customBis = bis.Date;
			selectedRange = range;
			OnRangeChanged();
		}

		/// <summary>
		/// Keeps the current choice so that Reject can restore it.
		/// </summary>
		public void Store()
		{
			stored = (selectedRange, customVon, customBis);
		}

		/// <summary>
		/// Restores the choice kept by the last Store; without one nothing changes.
		/// </summary>
		public void Reject()
		{
			if (stored == null)
				return;
			var (range, von, bis) = stored.Value;
			SetDateRange(von, bis, range);
		}

		private (DateTime von, DateTime bis) GetRange()
		{
			var tag = heute().Date;
			var monatsAnfang = new DateTime(tag.Year, tag.Month, 1);
			switch (selectedRange)
			{
				case DateRange.LfdMonat:
					return (monatsAnfang, tag);
				case DateRange.Vormonat:
					return (monatsAnfang.AddMonths(-1), monatsAnfang.AddDays(-1));
				case DateRange.LdfJahr:
					return (new DateTime(tag.Year, 1, 1), tag);
				case DateRange.Vorjahr:
					return (new DateTime(tag.Year - 1, 1, 1), new DateTime(tag.Year - 1, 12, 31));
				default:
					return (customVon, customBis);
			}
		}

		private void OnRangeChanged()
		{
			OnPropertyChanged(nameof(SelectedRange));
			OnPropertyChanged(nameof(Von));
			OnPropertyChanged(nameof(Bis));
			OnPropertyChanged(nameof(DisplayText));
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
