/*
 * Maps one DataRow onto typed Reiseart properties through the DataRowItem base. ID is read-only
 * and the rest read and write their columns. Every setter returns early when the new value equals
 * the current one, so the row and change listeners see only real changes.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	public class ReiseartItem : DataRowItem, IReiseartItem
	{
		public ReiseartItem(System.Data.DataRow row) : base(row) { }

		public int Id
		{
			get { return GetValue<int>("ID"); }
		}

		public string Kurzname
		{
			get { return GetValue<string>("Kurzname"); }
			set
			{
				if (string.Equals(Kurzname, value))
					return;
				SetValue("Kurzname", value);
				OnPropertyChanged("Kurzname");
			}
		}

		public string Name
		{
			get { return GetValue<string>("Name"); }
			set
			{
				if (string.Equals(Name, value))
					return;
				SetValue("Name", value);
				OnPropertyChanged("Name");
			}
		}

		public float Faktor
		{
			get { return GetValue<float>("Faktor"); }
			set
			{
				// Faktor is compared with exact float equality, so a value that differs only in
				// its last bits counts as a change and is written.
				if (Faktor == value)
					return;
				SetValue("Faktor", value);
				OnPropertyChanged("Faktor");
			}
		}

		public string Haushaltsstelle
		{
			get { return GetValue<string>("Haushaltsstelle"); }
			set
			{
				if (string.Equals(Haushaltsstelle, value))
					return;
				SetValue("Haushaltsstelle", value);
				OnPropertyChanged("Haushaltsstelle");
			}
		}

		public bool Gesperrt
		{
			// Property Gesperrt maps to the lowercase column gesperrt, while the notification uses
			// the property name.
			get { return GetValue<bool>("gesperrt"); }
			set
			{
				if (Gesperrt == value)
					return;
				SetValue("gesperrt", value);
				OnPropertyChanged("Gesperrt");
			}
		}

		public string Kostenstelle
		{
			get { return GetValue<string>("Kostenstelle"); }
			set
			{
				if (string.Equals(Kostenstelle, value))
					return;
				SetValue("Kostenstelle", value);
				OnPropertyChanged("Kostenstelle");
			}
		}

		public string Sachkonto
		{
			get { return GetValue<string>("Sachkonto"); }
			set
			{
				if (string.Equals(Sachkonto, value))
					return;
				SetValue("Sachkonto", value);
				OnPropertyChanged("Sachkonto");
			}
		}
	}
}
