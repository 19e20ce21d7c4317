/*
 * Marks mouse presses and double clicks in a grid view as handled when they land inside a data row
 * but not on a cell, so handlers that check Handled can skip them. Both events go to one handler,
 * which computes hit info from the mouse location.
 */
using System;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;

namespace VELVORA.Core.Forms.XtraGrid
{
    internal class GridViewIgnoreEmptySpaceClick
    {
        [ExcludeFromCodeCoverage]
        public void Subscribe(GridView view)
        {
            view.MouseDown -= View_IgnoreInEmptySpace;
            view.MouseDown += View_IgnoreInEmptySpace;

            view.DoubleClick -= View_DoubleClick;
            view.DoubleClick += View_DoubleClick;
        }

        private void View_DoubleClick(object sender, EventArgs e)
        {
            View_IgnoreInEmptySpace(sender, (MouseEventArgs)e);
        }

        private void View_IgnoreInEmptySpace(object sender, MouseEventArgs e)
        {
            GridHitInfo hitInfo = ((GridView)sender).CalcHitInfo(e.Location);
            if (ClickedInEmptySpaceWithinARow(hitInfo))
            {
                DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }
        }

        private bool ClickedInEmptySpaceWithinARow(GridHitInfo hitInfo)
        {
            // A hit counts only when it is in a data row, not in a group row, not on a cell, and
            // not in the empty area below the rows.
            return hitInfo.InRow && hitInfo.InDataRow && !hitInfo.InGroupRow && !hitInfo.InRowCell && (hitInfo.HitTest != GridHitTest.EmptyRow);
        }
    }
}
