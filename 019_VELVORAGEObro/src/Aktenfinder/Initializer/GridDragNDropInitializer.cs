/*
 * Starts a drag of the selected Akte rows out of a grid view. A left-button press on a row records
 * the hit. Once the mouse moves outside the system drag rectangle centred on that point while the
 * button is held, the rows are collected, handed to the AkteMoveController and passed to
 * DoDragDrop as a move. The stored hit is then cleared, so one press starts at most one drag.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.GEObüro.Aktenfinder.Models;

namespace VELVORA.GEObüro.Aktenfinder.Initializer
{
    internal class GridDragNDropInitializer
    {
        private GridHitInfo downHitInfo;
        private readonly GridView gridView;
        private readonly AkteMoveController dragDropController;

        public GridDragNDropInitializer(GridView gridView, AkteMoveController dragDropController)
        {
            this.gridView = gridView;
            this.dragDropController = dragDropController;
            this.gridView.MouseMove += gridView_MouseMove;
            this.gridView.MouseDown += gridView_MouseDown;
        }

        private void gridView_MouseDown(object sender, MouseEventArgs e)
        {
            // Reset on every press, so a press outside a row or with another button cannot start a
            // drag.
            downHitInfo = null;
            var hitInfo = gridView.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            if (e.Button == MouseButtons.Left && hitInfo.InRow)
                downHitInfo = hitInfo;
        }

        private void gridView_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && downHitInfo != null)
            {
                var dragSize = SystemInformation.DragSize;
                // For example, with a 4x4 DragSize and a press at (100,50), the rectangle covers x
                // 98 to 101 and y 48 to 51, so moving to (103,50) starts the drag.
                var dragRect = new System.Drawing.Rectangle(
                    new System.Drawing.Point(downHitInfo.HitPoint.X - dragSize.Width / 2,
                                             downHitInfo.HitPoint.Y - dragSize.Height / 2),
                    dragSize);
                if (!dragRect.Contains(new System.Drawing.Point(e.X, e.Y)))
                {
                    var dataRows = GetDragData(gridView);
                    // The controller receives the same array that is dragged.
                    dragDropController.Akten = dataRows;
                    gridView.GridControl.DoDragDrop(
                        dataRows, DragDropEffects.Move);
                    downHitInfo = null;
                    // Marking the event handled keeps the view from running its own handling of
                    // this move.
                    DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }

        private IAkte[] GetDragData(GridView view)
        {
            int[] selectedRows = view.GetSelectedRows();
            IAkte[] result;
            // With no selection array, only the row under the original press is dragged.
            if (selectedRows == null)
            {
                var akte = view.GetRow(downHitInfo.RowHandle) as IAkte;
                result = new IAkte[] { akte };
            }
            else
            {
                var count = selectedRows.Count();
                result = new IAkte[count];
                for (int i = 0; i < count; i++)
                {
                    // Entries whose row is not an IAkte end up as null in the array.
                    result[i] = view.GetRow(selectedRows[i]) as IAkte;
                }
            }
            return result;
        }
    }
}
