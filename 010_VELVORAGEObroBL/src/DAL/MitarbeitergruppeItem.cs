/*
 * Wraps one DataRow as a bindable item with a read-only ID and editable Kurzname, Name and Farbe.
 * Each setter skips an unchanged value. Otherwise it writes the column through SetValue and raises
 * PropertyChanged.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;
using System.Data.OleDb;
using System.Reflection.Emit;

namespace VELVORA.GEObüro.DAL
{
	public class MitarbeitergruppeItem : DataRowItem, IMitarbeitergruppeItem
	{
		/// <summary>
		/// Has no setter; the repository also lists ID among its read-only columns.
		/// </summary>
		public int Id { get => GetValue<int>("ID"); }
		public string Kurzname
		{
			get { return GetValue<string>("Kurzname"); }
			set
			{
				if (string.Equals(Kurzname, value))
					return;
				this.SetValue("Kurzname", value);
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
				this.SetValue("Name", value);
				OnPropertyChanged("Name");
			}
		}
		public int Farbe
		{
			get { return GetValue<int>("Farbe"); }
			set
			{
				if (Farbe == value)
					return;
				this.SetValue("Farbe", value);
				OnPropertyChanged("Farbe");
			}
		}

		public MitarbeitergruppeItem(DataRow row) : base(row)
		{
		}
	}
}
