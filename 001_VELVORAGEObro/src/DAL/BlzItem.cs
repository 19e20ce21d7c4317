/*
 * Wraps one bank-code row through DataRowItem with Id, Name, BIC and a veraltet flag. Each setter
 * writes the named column and raises PropertyChanged only when the new value differs from the
 * stored one.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System.Data;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	public class BlzItem: DataRowItem, IBlzItem, IDataRow
	{	
		#region Properties
		/// <summary>
		/// Unlike the other lookup items, Id has a setter here, so the ID column itself can be
		/// assigned and notified.
		/// </summary>
		public int Id
		{
			get => GetValue<int>("ID");
			set
			{
				if (Id == value)
					return;
				SetValue("ID", value);
				OnPropertyChanged(nameof(Id));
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
		public string Bic
		{
			get => GetValue<string>("BIC");
			set
			{
	            if (string.Equals(Bic, value, System.StringComparison.Ordinal))
		            return;
	            SetValue("BIC", value);
				OnPropertyChanged(nameof(Bic));
			}
		}
		public bool Veraltet
		{
			// The flag lives in the lower-case column veraltet. The getter and setter must both
			// use this spelling.
			get => GetValue<bool>("veraltet");
			set
			{
				if (Veraltet == value)
					return;
				SetValue("veraltet", value);
				OnPropertyChanged(nameof(Veraltet));
			}
		}
		#endregion

		#region Fields
	
		#endregion

		public BlzItem(DataRow row): base(row) { }
	}
}
