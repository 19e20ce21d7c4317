using System;
using System.Data;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	/// <summary>
	/// Wraps a revenue-type row; each setter changes the row only when the value differs.
	/// </summary>
	public class ErlösartItem : DataRowItem, IErlösartItem
	{
		#region Constructors (1) 

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ErlösartItem"/> Klasse.
		/// </summary>
		/// <param name="row">Datenzeile</param>
		public ErlösartItem(DataRow row)
			: base(row)
		{
		}
		#endregion Constructors 

		#region Properties (6) 

		/// <summary>
		/// Id des Eintrags ermitteln.
		/// </summary>
		public int Id
		{
			get
			{
				return GetValue<int>("ID");
			}
		}

		/// <summary>
		/// Gets or sets the kapitel.
		/// </summary>
		/// <value>
		/// The kapitel.
		/// </value>
		public string Kapitel
		{
			get { return GetValue<string>("Kapitel"); }
			set
			{
				if (string.Equals(Kapitel, value, StringComparison.Ordinal))
					return;

				SetValue("Kapitel", value);
				OnPropertyChanged("Kapitel");
			}
		}

		/// <summary>
		/// Gets or sets the geo konto.
		/// </summary>
		/// <value>
		/// The geo konto.
		/// </value>
		public int GeoKonto
		{
			// The column is named geoKonto in lower camel case, while the notification uses
			// GeoKonto.
			get { return GetValue<int>("geoKonto"); }
			set
			{
				if (GeoKonto == value)
					return;

				SetValue("geoKonto", value);
				OnPropertyChanged("GeoKonto");
			}
		}

		/// <summary>
		/// von Id ermitteln.
		/// </summary>
		public int? KontoId
		{
			// The account reference may be null; null compared with null counts as unchanged.
			get { return GetValue<int?>("#Konto"); }
			set
			{
				if (KontoId == value)
					return;

				SetValue("#Konto", value);
				OnPropertyChanged("KontoId");
			}
		}

		/// <summary>
		/// Gets or sets the buchungstype.
		/// </summary>
		/// <value>
		/// The buchungstype.
		/// </value>
		public string Buchungstyp
		{
			get { return GetValue<string>("Buchungstyp"); }
			set
			{
				if (string.Equals(Buchungstyp, value, StringComparison.Ordinal))
					return;

				SetValue("Buchungstyp", value);
				OnPropertyChanged("Buchungstyp");
			}
		}

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>
		/// The text.
		/// </value>
		public string Text
		{
			get { return GetValue<string>("Text"); }
			set
			{
				if (string.Equals(Text, value, StringComparison.Ordinal))
					return;

				SetValue("Text", value);
				OnPropertyChanged("Text");
			}
		}

		/// <summary>
		/// Gets or sets the farbe.
		/// </summary>
		/// <value>
		/// The farbe.
		/// </value>
		public int? Farbe
		{
			// A null colour is valid and does not raise a change on repeated null.
			get { return GetValue<int?>("Farbe"); }
			set
			{
				if (Farbe == value)
					return;

				SetValue("Farbe", value);
				OnPropertyChanged("Farbe");
			}
		}
		#endregion Properties 
	}
}
