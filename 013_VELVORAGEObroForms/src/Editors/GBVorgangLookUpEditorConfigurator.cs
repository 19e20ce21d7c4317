/*
 * Lookup configuration that hides every column except Datum.
 */
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace VELVORA.GEObüro.Forms.Editors
{
    public class GBVorgangLookUpEditorConfigurator : VELVORA.Core.Forms.Editors.DefaultLookUpEditConfigurator
    {
        protected override void AdjustColumn(GridColumn column)
        {
            base.AdjustColumn(column);
            column.Visible = column.FieldName == "Datum";
        }
    }
}
