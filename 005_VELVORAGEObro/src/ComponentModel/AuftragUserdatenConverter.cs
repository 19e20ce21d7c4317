using System.ComponentModel;
using System.Data;
using System.Linq;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Data.QueryExtensions;

namespace VELVORA.GEObüro.ComponentModel
{
	/// <summary>
	/// Offers the date fields of the additional order data (the columns of GBAuftragUserdaten) for a
	/// setting that holds the name of such a field; other names can still be typed in.
	/// </summary>
	public class AuftragUserdatenConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			string sql = "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME='GBAuftragUserdaten' AND DATA_TYPE LIKE '%date%' ORDER BY COLUMN_NAME";
			using (DataTable spalten = GBDB.Instance.CreateTableAndFill(sql))
				return new StandardValuesCollection(spalten.Rows.Cast<DataRow>().Select(row => (string)row[0]).ToArray());
		}
	}
}
