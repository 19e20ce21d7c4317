/*
 * Wraps a project DataRow with a read-only ID, a Name and an Ausblenden flag. Each setter skips
 * equal values and otherwise writes the column and notifies.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	public class ProjektItem : DataRowItem, IProjektItem
	{
		public int Id
		{
			get { return GetValue<int>("ID"); }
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

		public bool Ausblenden
		{
			// Backed by the lowercase column ausblenden.
			get { return GetValue<bool>("ausblenden"); }
			set
			{
				if (this.Ausblenden == value)
					return;
				SetValue("ausblenden", value);
				OnPropertyChanged("Ausblenden");
			}
		}

		public ProjektItem(System.Data.DataRow row) : base(row) { }
	}
}
