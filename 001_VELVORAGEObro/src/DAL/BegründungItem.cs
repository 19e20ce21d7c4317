/*
 * Exposes one Begründung lookup row through DataRowItem. Its read-only Id and its editable
 * Kurzname and Name map to the columns of the same name. Setters skip values equal by ordinal
 * comparison, and they notify only after SetValue has stored a new value.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System.Data;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	public class BegründungItem: DataRowItem, IBegründungItem, IDataRow
	{
		/// <summary>
		/// The row is passed to DataRowItem, which serves every GetValue and SetValue below.
		/// </summary>
		public BegründungItem(DataRow row): base(row) { }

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
		#endregion

		#region Fields
	
		#endregion
	

	}
}
