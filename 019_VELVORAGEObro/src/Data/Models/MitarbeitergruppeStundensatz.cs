/*
 * Read-only view over one row linking an employee group to an hourly rate. The two ids come from
 * the "#Mitarbeitergruppe" and "#Stundensatz" columns, and the inner and outer rates are decimal
 * values.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Models
{
	public class MitarbeitergruppeStundensatz : DataRowItem, IDataRow
	{
		public int MitarbeitergruppeId => GetValue<int>("#Mitarbeitergruppe");
		public int StundensatzId => GetValue<int>("#Stundensatz");
		public decimal StundensatzInnen => GetValue<decimal>();
		public decimal StundensatzAussen => GetValue<decimal>();

		public MitarbeitergruppeStundensatz(System.Data.DataRow row)
			: base(row)
		{

		}
	}
}
