/*
 * Wraps one DataRow as a typed item whose properties read and write named columns through the
 * DataRowItem base. Each setter compares with the current value first, so writing an equal value
 * neither touches the row nor raises a change notification.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	public class NebenkostengruppeItem : DataRowItem, INebenkostengruppeItem
	{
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

		public string PositionsnrRechnung
		{
			// The column is Positionsnr_Rechnung, but the change notification carries the property
			// name PositionsnrRechnung, so bindings must listen for the property name.
			get { return GetValue<string>("Positionsnr_Rechnung"); }
			set
			{
				if (string.Equals(PositionsnrRechnung, value))
					return;
				SetValue("Positionsnr_Rechnung", value);
				OnPropertyChanged("PositionsnrRechnung");
			}
		}

		public int AbrechnungsartId
		{
			get { return GetValue<int>("#Abrechnungsart"); }
			set
			{
				if (this.AbrechnungsartId == value)
					return;
				SetValue("#Abrechnungsart", value);
				OnPropertyChanged("AbrechnungsartId");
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

		public NebenkostengruppeItem(System.Data.DataRow row) : base(row) { }
	}
}
