/*
 * Lookup configurator for enum lists that shows only the enum name column and hides every other
 * column.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.Core.Forms.Editors
{
    /// <summary>
    /// Konfigurieren von LookUpEdits ohne RepostioryItem
    /// </summary>
    public class EnumLookUpEditConfigurator : DefaultLookUpEditConfigurator
    {
        protected override void AdjustColumn(GridColumn column)
        {
            base.AdjustColumn(column);

            // Both "Name" and "Key" are shown under the caption "Name"; any other field, such as
            // "ID", is hidden.
            if (column.FieldName == "Name" || column.FieldName == "Key") {
                column.Caption = "Name";
            } else {
                column.Visible = false;
            }
        }
    }
}
