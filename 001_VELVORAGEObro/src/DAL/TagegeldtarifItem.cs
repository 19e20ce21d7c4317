/*
 * Wraps a Tagegeldtarif DataRow with a read-only ID and editable Name, Formel and Farbe columns.
 * Each setter writes and notifies only when the value actually changes.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	public class TagegeldtarifItem : DataRowItem, ITagegeldtarifItem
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

		/// <summary>
		/// Formel is held as plain text, and this item does not parse or check it.
		/// </summary>
		public string Formel
		{
			get { return GetValue<string>("Formel"); }
			set
			{
				if (string.Equals(Formel, value))
					return;
				SetValue("Formel", value);
				OnPropertyChanged("Formel");
			}
		}

		public int Farbe
		{
			get { return GetValue<int>("Farbe"); }
			set
			{
				if (this.Farbe == value)
					return;
				SetValue("Farbe", value);
				OnPropertyChanged("Farbe");
			}
		}

		public TagegeldtarifItem(System.Data.DataRow row) : base(row) { }
	}
}
