/*
 * Exposes one data row of a day record as a bindable item. Each property reads and writes a column
 * through DataRowItem's GetValue and SetValue. A setter writes and raises PropertyChanged only
 * when the new value differs from the current one, so reassigning the same value leaves the row
 * and listeners untouched.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;
using System;
using System.Data;

namespace VELVORA.GEObüro.DAL.Tagestamm.Models
{
    public class TagestammNodeItem : DataRowItem, ITagestammNodeItem
	{
		public int Id
		{
			get => GetValue<int>("ID");
			set
			{
				// The getter reads the row first, so the equality check compares against the
				// stored value.
				if (Id == value) return;
				SetValue("ID", value);
				OnPropertyChanged(nameof(Id));
			}
		}

		public DateTime? Abfahrt
		{
			get => GetValue<DateTime?>("Abfahrt");
			set
			{
				if (Abfahrt == value) return;
				SetValue("Abfahrt", value);
				OnPropertyChanged(nameof(Abfahrt));
			}
		}

		public DateTime? Rückkehr
		{
			get => GetValue<DateTime?>("Rückkehr");
			set
			{
				if (Rückkehr == value) return;
				SetValue("Rückkehr", value);
				OnPropertyChanged(nameof(Rückkehr));
			}
		}

		/// <summary>
		/// Property and column names differ here: SteuerFrei maps to TGSteuerfrei, SteuerPflichtig
		/// to TGSteuerpflichtig and Auslage to Auslagen.
		/// </summary>
		public decimal? SteuerFrei
		{
			get => GetValue<decimal?>("TGSteuerfrei");
			set
			{
				if (SteuerFrei == value) return;
				SetValue("TGSteuerfrei", value);
				OnPropertyChanged(nameof(SteuerFrei));
			}
		}

		public decimal? SteuerPflichtig
		{
			get => GetValue<decimal?>("TGSteuerpflichtig");
			set
			{
				if (SteuerPflichtig == value) return;
				SetValue("TGSteuerpflichtig", value);
				OnPropertyChanged(nameof(SteuerPflichtig));
			}
		}

		public decimal? Zulage1
		{
			get => GetValue<decimal?>("Zulage1");
			set
			{
				if (Zulage1 == value) return;
				SetValue("Zulage1", value);
				OnPropertyChanged(nameof(Zulage1));
			}
		}

		public decimal? Zulage2
		{
			get => GetValue<decimal?>("Zulage2");
			set
			{
				if (Zulage2 == value) return;
				SetValue("Zulage2", value);
				OnPropertyChanged(nameof(Zulage2));
			}
		}

		public decimal? Zulage3
		{
			get => GetValue<decimal?>("Zulage3");
			set
			{
				if (Zulage3 == value) return;
				SetValue("Zulage3", value);
				OnPropertyChanged(nameof(Zulage3));
			}
		}

		public decimal? Auslage
		{
			get => GetValue<decimal?>("Auslagen");
			set
			{
				if (Auslage == value) return;
				SetValue("Auslagen", value);
				OnPropertyChanged(nameof(Auslage));
			}
		}

		/// <summary>
		/// Unlike the nullable money columns, target hours are read as a non-nullable float.
		/// </summary>
		public float SollStunden
		{
			get => GetValue<float>("SollStunden");
			set
			{
				if (SollStunden == value) return;
				SetValue("SollStunden", value);
				OnPropertyChanged(nameof(SollStunden));
			}
		}


		/// <summary>
		/// This class declares no fields; its properties go through the row passed to the base.
		/// </summary>
		public TagestammNodeItem(DataRow row) : base(row)
		{

		}
	}
}
