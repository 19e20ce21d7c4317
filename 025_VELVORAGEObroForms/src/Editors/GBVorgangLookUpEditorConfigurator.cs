/*
 * Lookup configuration that shows only the Datum column.
 */
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Forms.Editors
{
	public class GBVorgangLookUpEditorConfigurator : DefaultLookUpEditConfigurator
	{
		protected override void AdjustColumn( GridColumn column )
		{
			base.AdjustColumn( column );

			// The comparison is exact and case-sensitive; every other column is hidden.
			column.Visible = ( column.FieldName == "Datum" );
		}
	}
}
