/*
 * Maps one Bemerkungsart row onto typed properties through DataRowItem: Id, Kurzname, Name, a
 * Farbe int and a Gesperrt flag. Every setter writes the column only when the value really
 * differs, and then raises PropertyChanged for that property.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System.Data;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	public class BemerkungsartItem: DataRowItem, IBemerkungsartItem, IDataRow
	{
		#region Properties
		public int Id => GetValue<int>("ID");
		public string Kurzname
		{
			get => GetValue<string>("Kurzname");
			set
			{
	            if (string.Equals(Kurzname, value, System.StringComparison.Ordinal))
		            return;
	            SetValue("Kurzname", value);
				OnPropertyChanged(nameof(Kurzname));
			}
		}
		public string Name
		{
			get => GetValue<string>("Name");
			set
			{
	            if (string.Equals(Name, value, System.StringComparison.Ordinal))
		            return;
	            SetValue("Name", value);
				OnPropertyChanged(nameof(Name));
			}
		}
		public int Farbe
		{
			get => GetValue<int>("Farbe");
			set
			{
				// Plain int comparison, so setting the same colour again writes nothing and sends
				// no event.
				if (Farbe == value)
					return;
				SetValue("Farbe", value);
				OnPropertyChanged(nameof(Farbe));
			}
		}
		public bool Gesperrt
		{
			// The column is addressed as lower-case gesperrt, and the getter and setter must use
			// the same string.
			get => GetValue<bool>("gesperrt");
			set
			{
				if (Gesperrt == value)
					return;
				SetValue("gesperrt", value);
				OnPropertyChanged(nameof(Gesperrt));
			}
		}
		#endregion

		#region Fields
	
		#endregion

		public BemerkungsartItem(DataRow row): base(row) { }
	}
}
