using System;
using System.Data;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	/// <summary>
	/// Name-less GetValue and SetValue pick the column by calling member, so renaming these
	/// properties changes the column they touch.
	/// </summary>
	public class FachamtskennnummerItem : DataRowItem, IFachamtskennnummerItem
	{
		#region Constructors (1) 

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="FachamtskennnummerItem"/> Klasse.
		/// </summary>
		/// <param name="row"></param>
		public FachamtskennnummerItem(DataRow row) : base(row)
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
				return GetValue<int>();
			}
		}

		public string Name
		{
			get { return GetValue<string>(); }
			set 
			{ 
				if (string.Equals(Name, value, StringComparison.Ordinal)) 
					return;

				SetValue(value);
				OnPropertyChanged("Name"); 
			}
		}
		#endregion Properties 
	}
}
