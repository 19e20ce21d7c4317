/*
 * Makes property grid rows whose text editor is read-only non-editable. It sets AllowEdit from
 * ReadOnly each time the grid asks for a cell editor, and leaves rows with other editor types
 * unchanged.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;

namespace VELVORA.Core.Forms.Initializer
{
    public class PropertyGridControlDisableCaretForDisabledInitializer
    {
        public PropertyGridControlDisableCaretForDisabledInitializer(PropertyGridControl control)
        {
            control.CustomRecordCellEdit += ControlOnCustomRecordCellEdit;
        }

        private void ControlOnCustomRecordCellEdit(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs e)
        {
            if (e.RepositoryItem is RepositoryItemTextEdit textEdit)
            {
                e.Row.Properties.AllowEdit = !textEdit.ReadOnly;
            }
        }
    }
}
