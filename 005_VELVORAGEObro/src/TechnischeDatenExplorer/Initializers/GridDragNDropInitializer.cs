/*
 * Starts a drag of file rows out of a DevExpress grid. A left-button press on a row is remembered.
 * Once the mouse moves beyond the system drag threshold, the selected rows are packed as a
 * DateiInfo array and handed to DoDragDrop. The stored press hit info is the only state shared
 * between the two mouse handlers.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.GEObüro.Data.Models;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.TechnischeDatenExplorer.Initializers
{
    internal class GridDragNDropInitializer
    {
        /// <summary>
        /// Hit info of the last left press on a row; null means no drag is pending.
        /// </summary>
        private GridHitInfo downHitInfo;

        private readonly GridView gridView;

        public GridDragNDropInitializer(GridView gridView)
        {
            this.gridView = gridView;
            this.gridView.MouseMove += gridView_MouseMove;
            this.gridView.MouseDown += gridView_MouseDown;
        }

        private void gridView_MouseDown(object sender, MouseEventArgs e)
        {
            downHitInfo = null;
            var hitInfo = gridView.CalcHitInfo(new Point(e.X, e.Y));

            if (e.Button == MouseButtons.Left && hitInfo.InRow)
            {
                downHitInfo = hitInfo;
            }
        }

        private void gridView_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && downHitInfo != null)
            {
                var size = SystemInformation.DragSize;
                // The box has the system drag size and is centred on the press point, so for a 4×4
                // drag size the cursor may wander about 2 pixels either way before a drag starts.
                var dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - size.Width / 2,
                    downHitInfo.HitPoint.Y - size.Height / 2), size);
                
                if (!dragRect.Contains(new Point(e.X, e.Y)))
                {
                    var dragData = GetDragData(gridView);
                    gridView.GridControl.DoDragDrop(dragData, DragDropEffects.All);

                    // Cleared so the same press cannot start a second drag. The move is marked
                    // handled so the grid does not process it as well.
                    downHitInfo = null;
                    DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }

        private DateiInfo[] GetDragData(GridView view)
        {
            var selectedRows = view.GetSelectedRows();

            DateiInfo[] dateien;
            if (selectedRows == null)
            {
                var drag_src_row = view.GetRow(downHitInfo.RowHandle) as DateiInfo;
                dateien = new DateiInfo[] { drag_src_row };
            }
            else
            {
                var selectedRowsCount = selectedRows.Length;
                dateien = new DateiInfo[selectedRowsCount];

                for (int i = 0; i < selectedRowsCount; i++)
                {
                    dateien[i] = view.GetRow(selectedRows[i]) as DateiInfo;
                }
            }

            return dateien;
        }
    }
}
