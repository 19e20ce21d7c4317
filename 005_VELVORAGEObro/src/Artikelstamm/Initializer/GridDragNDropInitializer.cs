/*
 * Starts dragging articles out of the grid. MouseDown records where a left-button press hit a row.
 * MouseMove starts the drag only once the pointer leaves the system drag rectangle around that
 * point. The dragged rows are handed to the ArtikelMoveController that is shared with the tree's
 * drop handling, and then the WinForms drag loop runs with the Move effect.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.GEObüro.Artikelstamm.Models;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class GridDragNDropInitializer
    {
        /// <summary>
        /// Set only by a left press inside a row, cleared on every press and after each drag; null
        /// means no drag can start.
        /// </summary>
        private GridHitInfo downHitInfo;

        private readonly GridView gridView;
        private readonly ArtikelMoveController dragDropController;

        public GridDragNDropInitializer(GridView gridView, ArtikelMoveController dragDropController)
        {
            this.gridView = gridView;
            this.dragDropController = dragDropController;

            this.gridView.MouseMove += gridView_MouseMove;
            this.gridView.MouseDown += gridView_MouseDown;
        }

        private void gridView_MouseDown(object sender, MouseEventArgs e)
        {
            downHitInfo = null;
            GridHitInfo hitInfo = gridView.CalcHitInfo(new Point(e.X, e.Y));

            if (e.Button == MouseButtons.Left && hitInfo.InRow)
                downHitInfo = hitInfo;
        }

        private void gridView_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && downHitInfo != null)
            {
                Size dragSize = SystemInformation.DragSize;
                // The rectangle is centred on the press point: with a 4x4 drag size and a press at
                // (100,50) it spans (98,48) to (102,52), and movement inside it does not start a
                // drag.
                Rectangle dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - dragSize.Width / 2,
                    downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

                if (!dragRect.Contains(new Point(e.X, e.Y)))
                {
                    IArtikel[] data = GetDragData(gridView);
                    // Stored before DoDragDrop because that call blocks until the drop ends, and
                    // the tree's DragOver and DragDrop read the articles from the controller.
                    dragDropController.Artikel = data;
                    gridView.GridControl.DoDragDrop(data, DragDropEffects.Move);
                    downHitInfo = null;
                    // Marks the mouse event as handled so the grid does no further default
                    // processing of this move.
                    DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }

        private IArtikel[] GetDragData(GridView view)
        {
            int[] selectedRows = view.GetSelectedRows();
            IArtikel[] result;
            // With no selection array, only the row under the press point is dragged; rows that
            // are not IArtikel become null entries in either branch.
            if (selectedRows == null)
            {
                var row = view.GetRow(downHitInfo.RowHandle) as IArtikel;
                result = new IArtikel[] { row };
            }
            else
            {
                var count = selectedRows.Length;
                result = new IArtikel[count];
                for (int i = 0; i < count; i++)
                {
                    result[i] = view.GetRow(selectedRows[i]) as IArtikel;
                }
            }
            return result;
        }
    }
}
