/*
 * Supplies per-cell tooltips for a grid from named IToolTipText services resolved through Autofac.
 * For a tooltip request over a row cell, the name of the column's editor is used as the
 * registration name. If such a service exists and the cell value is neither null nor DBNull, the
 * service's text for that value becomes the tooltip. A ToolTipController is created when the grid
 * has none.
 */
using Autofac;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using System;

namespace VELVORA.Core.Forms.Behaviors
{
    public class GridControlShowCustomToolTip
    {
        private readonly GridControl gridControl;
        private readonly Func<IComponentContext> getContext;

        public GridControlShowCustomToolTip(GridControl gridControl, Func<IComponentContext> getContext)
        {
            this.gridControl = gridControl;
            this.getContext = getContext;

            if (this.gridControl.ToolTipController == null)
            {
                this.gridControl.ToolTipController = new ToolTipController();
            }

            this.gridControl.ToolTipController.GetActiveObjectInfo += ToolTipController_GetActiveObjectInfo;
        }

        private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // The controller can serve other controls too, so requests that are not for this grid
            // are ignored.
            if (e.SelectedControl != gridControl) return;

            if (!(gridControl.GetViewAt(e.ControlMousePosition) is GridView gridView)) return;

            var hitInfo = gridView.CalcHitInfo(e.ControlMousePosition);
            if (hitInfo.InRowCell && hitInfo.Column != null)
            {
                var tooltip = getContext().ResolveOptionalNamed<IToolTipText>(hitInfo.Column.RealColumnEdit.Name);
                if (tooltip != null)
                {
                    var value = gridView.GetRowCellValue(hitInfo.RowHandle, hitInfo.Column);
                    if (value != null && !value.GetType().Equals(typeof(DBNull)))
                    {
                        // The id combines row handle and column, so moving to another cell counts
                        // as a new tooltip object.
                        var id = hitInfo.RowHandle.ToString() + " - " + hitInfo.Column.ToString();
                        var text = tooltip.GetText(value);
                        e.Info = new ToolTipControlInfo(id, text);
                    }
                }
            }
        }
    }
}
