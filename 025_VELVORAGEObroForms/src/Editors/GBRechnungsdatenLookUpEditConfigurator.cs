/*
 * Invoice data lookup that shows only the Ansatznr and Ansatzname columns.
 */
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms.Editors;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Forms.Editors
{
	public class GBRechnungsdatenLookUpEditConfigurator : DefaultLookUpEditConfigurator
	{

		List<string> fieldNames = new List<string>()
		{
			"Ansatznr",
			"Ansatzname"
		};

		protected override void AdjustColumn( GridColumn column )
		{
			base.AdjustColumn( column );
			// Visibility is set on every column after the base adjustment; List.Contains compares
			// case-sensitively, so field names must match exactly.
			column.Visible = fieldNames.Contains(column.FieldName);
		}
	}
}
