using System;
using System.Data;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	/// <summary>
	/// Wraps a note row with an ID and an editable Name; change notification fires only on an
	/// ordinal difference.
	/// </summary>
	public class DokumentBemerkungItem : DataRowItem, IDokumentBemerkungItem
	{
		#region Constructors (1) 

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="DokumentBemerkungItem"/> Klasse.
		/// </summary>
		/// <param name="row"></param>
		public DokumentBemerkungItem(DataRow row) : base(row)
		{
		}
		#endregion Constructors 

		#region Properties (4) 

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

		public string Name
		{
			get { return GetValue<string>("Name"); }
			set 
			{ 
				if (string.Equals(Name, value, StringComparison.Ordinal)) 
					return;

				SetValue("Name", value);
				OnPropertyChanged("Name"); 
			}
		}
		#endregion Properties 
	}
}
