/*
 * Shows fixed German help tooltips over the filter areas of a grid view: one for a hit type whose
 * row handle is negative, and one per column for a hit in the auto-filter row. Requests for other
 * controls or other positions leave e.Info unset.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace VELVORA.Core.Forms.Behaviors
{
    public class GridControlShowFilterToolTip
    {
        private readonly GridControl gridControl;

        public GridControlShowFilterToolTip(GridControl gridControl)
        {
            this.gridControl = gridControl;
            if (gridControl.ToolTipController == null)
            {
                gridControl.ToolTipController = new ToolTipController();
            }

            gridControl.ToolTipController.GetActiveObjectInfo += ToolTipController_GetActiveObjectInfo;
        }

        private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != gridControl) return;

            if (!(gridControl.GetViewAt(e.ControlMousePosition) is GridView gridView)) return;

            var hitInfo = gridView.CalcHitInfo(e.ControlMousePosition);
            if (hitInfo.HitTest == (GridHitTest)9 && hitInfo.RowHandle < 0)
            {
                e.Info = new ToolTipControlInfo("Filter", "Definieren sie für eine oder mehrere Spalten einen Filter\num die Ergebnismenge einzuschränken.", "Filter");
            }
            else if (hitInfo.HitTest == (GridHitTest)8 && hitInfo.RowHandle == GridControl.AutoFilterRowHandle)
            {
                // The id includes the column, so each filter cell gets its own tooltip object; the
                // same id is passed as the title.
                var id = "Filter " + hitInfo.Column.ToString();
                var text = "Tragen Sie hier einen gültigen Wert ein\num die Ansicht nach diesem zu filtern.";
                e.Info = new ToolTipControlInfo(id, text, id);
            }
        }
    }
}
