/*
 * Wraps a Terminart DataRow with typed properties. Most map one to one to a column and notify only
 * on a real change, and several use #-prefixed foreign key columns. TerminarttypId is tied to
 * TätigkeitsartId: setting the type to anything other than Tätigkeitsart clears the Tätigkeitsart
 * reference through its setter.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;

namespace VELVORA.GEObüro.DAL
{
	public class TerminartItem : DataRowItem, ITerminartItem
	{

		public TerminartItem(System.Data.DataRow row) : base(row) { }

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

		/// <summary>
		/// Farbe is nullable here, and Nullable.Equals counts two nulls as equal.
		/// </summary>
		public int? Farbe
		{
			get { return GetValue<int?>("Farbe"); }
			set
			{
				if (Nullable.Equals(Farbe, value))
					return;
				SetValue("Farbe", value);
				OnPropertyChanged("Farbe");
			}
		}

		public bool Privat
		{
			get { return GetValue<bool>("Privat"); }
			set
			{
				if (Privat == value)
					return;
				SetValue("Privat", value);
				OnPropertyChanged("Privat");
			}
		}

		public bool Gesperrt
		{
			get { return GetValue<bool>("gesperrt"); }
			set
			{
				if (Gesperrt == value)
					return;
				SetValue("gesperrt", value);
				OnPropertyChanged("Gesperrt");
			}
		}

		public int? TerminarttypId
		{
			get { return GetValue<int?>("#Terminarttyp"); }
			set
			{
				if (Nullable.Equals(TerminarttypId, value))
					return;
				SetValue("#Terminarttyp", value);
				// A null value also differs from the enum's int, so clearing the type clears
				// TätigkeitsartId too. That clearing raises its own notification before the one
				// for TerminarttypId.
				if (value != (int)Data.Terminart.TerminartTyp.Tätigkeitsart)
					this.TätigkeitsartId = null;
				OnPropertyChanged("TerminarttypId");
			}
		}

		public bool Versteckt
		{
			get { return GetValue<bool>("Versteckt"); }
			set
			{
				if (this.Versteckt == value)
					return;
				SetValue("Versteckt", value);
				OnPropertyChanged("Versteckt");
			}
		}

		public bool KeinKonflikt
		{
			// Property KeinKonflikt maps to the column Kein_Konflikt, while change notifications
			// use the property name.
			get { return GetValue<bool>("Kein_Konflikt"); }
			set
			{
				if (KeinKonflikt == value)
					return;
				SetValue("Kein_Konflikt", value);
				OnPropertyChanged("KeinKonflikt");
			}
		}

		public int? TätigkeitsartId
		{
			get { return GetValue<int?>("#Tätigkeitsart"); }
			set
			{
				if (Nullable.Equals(TätigkeitsartId, value))
					return;
				SetValue("#Tätigkeitsart", value);
				OnPropertyChanged("TätigkeitsartId");
			}
		}

		public int? AnzeigenAlsId
		{
			get { return GetValue<int?>("#AppointmentStatus#Anzeigen_als"); }
			set
			{
				if (Nullable.Equals(AnzeigenAlsId, value))
					return;
				SetValue("#AppointmentStatus#Anzeigen_als", value);
				OnPropertyChanged("AnzeigenAlsId");
			}
		}
	}
}
