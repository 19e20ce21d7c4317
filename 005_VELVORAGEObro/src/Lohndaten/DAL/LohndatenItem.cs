/*
 * Wraps one data row of the wage export as a typed item that raises change notifications. Each
 * property reads and writes a fixed column through the base class's GetValue and SetValue.
 * PropertyChanged fires only when the new value differs, so assigning an equal value leaves both
 * the row and any listeners untouched.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Lohndaten.Contracts;
using System;
using System.Data;

namespace VELVORA.GEObüro.Lohndaten.DAL
{
	public class LohndatenItem : DataRowItem, ILohndatenItem
	{
		public LohndatenItem(DataRow row) : base(row)
		{
		}

		public int? MitarbeiterId
		{
			get { return GetValue<int?>("#Mitarbeiter"); }
			set
			{
				if (MitarbeiterId == value) return;
				SetValue("#Mitarbeiter", value);
				OnPropertyChanged("MitarbeiterId");
			}
		}

		public int Personalnummer
		{
			// Unlike the other properties, this one passes two extra arguments. The same pair is
			// used for both reading and writing, which keeps the two in step.
			get { return GetValue<int>("Personalnr", null, nameof(Personalnummer)); }
			set
			{
				if (Personalnummer == value) return;
				SetValue("Personalnr", value, null, nameof(Personalnummer));
				OnPropertyChanged("Personalnummer");
			}
		}

		public int LohnartId
		{
			get { return GetValue<int>("#Lohnart"); }
			set
			{
				if (LohnartId == value) return;
				SetValue("#Lohnart", value);
				OnPropertyChanged("LohnartId");
			}
		}

		public string Menge
		{
			get { return GetValue<string>("Menge"); }
			set
			{
				if (Menge == value) return;
				SetValue("Menge", value);
				OnPropertyChanged("Menge");
			}
		}

		public DateTime? Datum
		{
			get { return GetValue<DateTime?>("Datum"); }
			set
			{
				if (Datum == value) return;
				SetValue("Datum", value);
				OnPropertyChanged("Datum");
			}
		}

		public bool? Buchen
		{
			get { return GetValue<bool?>("Buchen"); }
			set
			{
				if (Buchen == value) return;
				SetValue("Buchen", value);
				OnPropertyChanged("Buchen");
			}
		}
	}
}
