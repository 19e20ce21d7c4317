/*
 * Read-only view over a row; IsEuro comes from the "Euro" column, and the other properties have no
 * setters.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Models
{
	class LeistungsVerzeichnis : DataRowItem, IDataRow
	{
		public int Id
		{
			get => GetValue<int>();
		}

		public string Name
		{
			get => GetValue<string>();
		}

		public bool IsEuro
		{
			get => GetValue<bool>("Euro");
		}

		public LeistungsVerzeichnis(System.Data.DataRow dataRow)
			: base(dataRow)
		{
		}
	}
}
