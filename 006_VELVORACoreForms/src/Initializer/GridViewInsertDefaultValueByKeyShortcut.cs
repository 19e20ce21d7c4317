/*
 * Lets a user press Ctrl+Y in a grid to reset the focused cell to its column's default value.
 * Subscribe hooks the grid control's key processing. The handler acts only when the focused view
 * is a GridView whose focused row is a DataRow.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class GridViewInsertDefaultValueByKeyShortcut
    {
        public void Subscribe(GridControl gridControl)
        {
            // Removing the handler before adding it keeps repeated Subscribe calls from attaching
            // it twice.
            gridControl.ProcessGridKey -= GridControl_ProcessGridKey;
            gridControl.ProcessGridKey += GridControl_ProcessGridKey;
        }

        private void GridControl_ProcessGridKey(object sender, KeyEventArgs e)
        {
            var view = ((GridControl)sender).FocusedView as GridView;
            if (view == null)
            {
                return;
            }

            // Modifiers must equal Control exactly, so Ctrl+Shift+Y does nothing.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Y)
            {
                var row = view.GetFocusedDataRow();
                if (row != null)
                {
                    string fieldName = view.FocusedColumn?.FieldName;
                    if (fieldName != null)
                    {
                        object defaultVal = row.Table.Columns[fieldName].DefaultValue;
                        // A DataColumn with no default reports DBNull, so in that case the cell is
                        // left as it is.
                        if (defaultVal != null && defaultVal != System.DBNull.Value)
                        {
                            view.SetFocusedRowCellValue(fieldName, defaultVal);
                        }
                    }
                }
            }
        }
    }
}
