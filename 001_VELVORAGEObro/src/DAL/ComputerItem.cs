/*
 * Exposes the columns of one DataRow as typed properties. Setters write the column and raise
 * PropertyChanged with the property name, but only when the value actually changes.
 */
using System;
using System.Data;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	public class ComputerItem : DataRowItem, IComputerItem
	{
		#region Constructors (1) 

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ComputerItem"/> Klasse.
		/// </summary>
		/// <param name="row"></param>
		public ComputerItem(DataRow row) : base(row)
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
				// The comparison is ordinal, so a case-only change such as pc1 to PC1 still writes
				// the column and notifies.
				if (string.Equals(Name, value, StringComparison.Ordinal)) 
					return;

				SetValue("Name", value);
				OnPropertyChanged("Name"); 
			}
		}

		public string TapiAddress
		{
			// The column is spelled TapiAdress, while the property and its change event use
			// TapiAddress.
			get { return GetValue<string>("TapiAdress"); }
			set 
			{ 
				if (string.Equals(TapiAddress, value, StringComparison.Ordinal)) 
					return;

				SetValue("TapiAdress", value);
				OnPropertyChanged("TapiAddress"); 
			}
		}
		#endregion Properties 
	}
}
