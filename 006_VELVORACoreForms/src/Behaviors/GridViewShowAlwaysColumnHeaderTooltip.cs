/*
 * Supplies tooltips for grid column headers by answering the ToolTipController's request for the
 * object under the mouse. When the mouse is over a column header of the focused GridView, the
 * column's ToolTip text is returned with the column's FieldName as the object key.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Behaviors
{
    public class GridViewShowAlwaysColumnHeaderTooltip
    {
        private readonly GridControl gridControl;
        private readonly ToolTipController toolTipController;

        public GridViewShowAlwaysColumnHeaderTooltip(GridControl gridControl, ToolTipController toolTipController)
        {
            this.toolTipController = toolTipController;
            this.gridControl = gridControl;

            this.toolTipController.GetActiveObjectInfo += toolTipController1_GetActiveObjectInfo;
        }

        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // It only fills the info if no other handler has set it yet and the mouse is over this
            // particular grid control.
            if (e.Info == null && e.SelectedControl == gridControl)
            {
                // Hit-testing uses the focused view, which the code casts to GridView.
                var gridHitInfo = ((gridControl.FocusedView as GridView).CalcHitInfo(e.ControlMousePosition));
                if (gridHitInfo.InColumn)
                {
                    string txt = gridHitInfo.Column.ToolTip;
                    // Using FieldName as the key makes the controller treat all hover positions
                    // within one header as the same object.
                    e.Info = new ToolTipControlInfo(gridHitInfo.Column.FieldName, txt);
                }
            }
        }
    }
}
