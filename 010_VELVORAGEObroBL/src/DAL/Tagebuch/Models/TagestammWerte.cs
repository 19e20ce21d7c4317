/*
 * Wraps an ITagestammNodeItem as a bindable set of travel times and allowance amounts. Each setter
 * stores the value, writes it through to the attached item and then raises PropertyChanged. Attach
 * copies the item's values into the properties with AutoMapper while the attaching flag holds back
 * the AußendienstZeitenChanged recalculation, and then clears that flag. After that, setting
 * Abfahrt or Rückkehr marks the field-service times as changed once both are non-null. Attach must
 * run before any property is set to a new value, because the write-through dereferences item,
 * which the parameterless constructor leaves null.
 */
using System;
using System.ComponentModel;
using AutoMapper;
using VELVORA.GEObüro.Contracts.DAL;

namespace VELVORA.GEObüro.DAL.Tagebuch.Models
{
	public class TagestammWerte : INotifyPropertyChanged
	{
		/// <summary>
		/// Target of every write-through in the On…Changed methods; replaced on each Attach.
		/// </summary>
		private ITagestammNodeItem item;
		private DateTime? abfahrt;
		private bool außendienstZeitenChanged;
		private DateTime? rückkehr;
		private decimal? steuerFrei;
		private decimal? steuerPflichtig;
		private decimal? zulage1;
		private decimal? zulage2;
		private decimal? zulage3;
		private decimal? auslage;
		/// <summary>
		/// True only while Attach is running, so mapped values do not count as user changes.
		/// </summary>
		private bool attaching;

		public event PropertyChangedEventHandler PropertyChanged;

		public DateTime? Abfahrt
		{
			get => abfahrt;
			set
			{
				// Returning early on an equal value means an unchanged assignment neither touches
				// the item nor raises an event.
				if (abfahrt == value)
					return;

				abfahrt = value;
				// The item and the changed flag are updated before Abfahrt is announced, so
				// handlers for the Abfahrt event already see the new flag.
				OnAbfahrtChanged();
				NotifyOfPropertyChange(nameof(Abfahrt));
			}
		}

		/// <summary>
		/// Only SetAußendienstZeitenChanged and Attach change this flag; its own event fires only
		/// on a real change.
		/// </summary>
		public bool AußendienstZeitenChanged
		{
			get => außendienstZeitenChanged;
			private set
			{
				if (außendienstZeitenChanged == value)
					return;
				außendienstZeitenChanged = value;
				NotifyOfPropertyChange(nameof(AußendienstZeitenChanged));
			}
		}
		
		private void OnAbfahrtChanged()
		{
			item.Abfahrt = Abfahrt;
			SetAußendienstZeitenChanged();
		}

		private void SetAußendienstZeitenChanged()
		{
			// Example: Abfahrt 08:00 with Rückkehr null gives false, then Rückkehr 16:00 gives
			// true, and setting either back to null gives false again.
			if (!attaching)
				AußendienstZeitenChanged = Abfahrt != null && Rückkehr != null;
		}

		public DateTime? Rückkehr
		{
			get => rückkehr;
			set
			{
				if (rückkehr == value)
					return;

				rückkehr = value;
				OnRückkehrChanged();
				NotifyOfPropertyChange(nameof(Rückkehr));
			}
		}

		private void OnRückkehrChanged()
		{
			item.Rückkehr = Rückkehr;
			SetAußendienstZeitenChanged();
		}

		public decimal? SteuerFrei
		{
			get => steuerFrei;
			set
			{
				if (steuerFrei == value)
					return;

				steuerFrei = value;
				OnSteuerFreiChanged();
				NotifyOfPropertyChange(nameof(SteuerFrei));
			}
		}

		private void OnSteuerFreiChanged()
		{
			item.SteuerFrei = SteuerFrei;
		}

		public decimal? SteuerPflichtig
		{
			get => steuerPflichtig;
			set
			{
				if (steuerPflichtig == value)
					return;

				steuerPflichtig = value;
				OnSteuerPflichtigChanged();
				NotifyOfPropertyChange(nameof(SteuerPflichtig));
			}
		}

		private void OnSteuerPflichtigChanged()
		{
			item.SteuerPflichtig = SteuerPflichtig;
		}

		public decimal? Zulage1
		{
			get => zulage1;
			set
			{
				if (zulage1 == value)
					return;

				zulage1 = value;
				OnZulage1Changed();
				NotifyOfPropertyChange(nameof(Zulage1));
			}
		}

		private void OnZulage1Changed()
		{
			item.Zulage1 = Zulage1;
		}

		public decimal? Zulage2
		{
			get => zulage2;
			set
			{
				if (zulage2 == value)
					return;

				zulage2 = value;
				OnZulage2Changed();
				NotifyOfPropertyChange(nameof(Zulage2));
			}
		}

		private void OnZulage2Changed()
		{
			item.Zulage2 = Zulage2;
		}

		public decimal? Zulage3
		{
			get => zulage3;
			set
			{
				if (zulage3 == value)
					return;

				zulage3 = value;
				OnZulage3Changed();
				NotifyOfPropertyChange(nameof(Zulage3));
			}
		}

		private void OnZulage3Changed()
		{
			item.Zulage3 = Zulage3;
		}

		public decimal? Auslage
		{
			get => auslage;
			set
			{
				if (auslage == value)
					return;

				auslage = value;
				OnAuslageChanged();
				NotifyOfPropertyChange(nameof(Auslage));
			}
		}

		private void OnAuslageChanged()
		{
			item.Auslage = Auslage;
		}

		public TagestammWerte()
		{
		}

		public TagestammWerte(ITagestammNodeItem item)
		{
			Attach(item);
		}

		public void Attach(ITagestammNodeItem item)
		{
			attaching = true;
			try
			{
				this.item = item;

				// A new mapper configuration is built on each call. Map assigns matching members
				// through the public setters, so each mapped value is also written back to the
				// item and announced.
				MapperConfiguration config = new MapperConfiguration(cfg =>
				{
					cfg.CreateMap<ITagestammNodeItem, TagestammWerte>();
				});
				IMapper mapper = new Mapper(config);

				mapper.Map(item, this);
				// Resetting after the mapping makes a freshly attached object start as unchanged,
				// even when both times are already set.
				AußendienstZeitenChanged = false;
			}
			finally
			{
				// The finally block clears the flag even when the mapping throws, so later edits
				// are tracked again.
				attaching = false;
			}
		}

		/// <summary>
		/// Copies only the two times. The target's setters then write them into its own item and
		/// update its changed flag.
		/// </summary>
		public void CopyTo(TagestammWerte tagestammWerte)
		{
			tagestammWerte.Abfahrt = Abfahrt;
			tagestammWerte.Rückkehr = Rückkehr;
		}

		protected void NotifyOfPropertyChange(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
