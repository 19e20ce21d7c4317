/*
 * Starts a file drag from a grid view. A left press on a data row records its hit info. Once the
 * pointer moves far enough with the button held, the selected rows are cast to T, turned into
 * paths by the supplied callback, and handed to DoDragDrop as a FileDrop. The recorded hit info is
 * the only state; it gates the drag and is cleared after each drag or new press.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class GridControlDragFileInitializer<T>
    {
        private GridView gridView;
        private DragDropEffects allowedEffect;
        private readonly Func<T[], string[]> getFilePaths;
        private GridHitInfo downHitInfo;

        public GridControlDragFileInitializer(GridView gridView, DragDropEffects allowedEffect, Func<T[], string[]> getFilePaths)
        {
            this.allowedEffect = allowedEffect;
            this.getFilePaths = getFilePaths;
            this.gridView = gridView;

            this.gridView.MouseMove += GridView_MouseMove;
            this.gridView.MouseDown += GridView_MouseDown;
        }

        private void GridView_MouseDown(object sender, MouseEventArgs e)
        {
            var view = sender as GridView;
            var hitInfo = view.CalcHitInfo(new Point(e.X, e.Y));

            // Cleared on every press, so only a left press on a data row (handle >= 0), with no
            // modifier or with Shift alone, arms a drag.
            downHitInfo = null;

            if ((Control.ModifierKeys == 0 || Control.ModifierKeys == Keys.Shift) && (e.Button == MouseButtons.Left))
            {
                if (hitInfo.RowHandle >= 0)
                {
                    downHitInfo = hitInfo;
                }
            }
        }

        private T[] GetItemsFromSelection()
        {
            // Negative handles are filtered out, so only data rows are passed to the callback.
            var rowHandles = gridView.GetSelectedRows().Where(o => o >= 0);
            var items = new List<T>();
            foreach (var rowHandle in rowHandles)
            {
                T obj = (T)gridView.GetRow(rowHandle);
                items.Add(obj);
            }

            return items.ToArray();
        }

        private void GridView_MouseMove(object sender, MouseEventArgs e)
        {
            var view = sender as GridView;
            if (e.Button == MouseButtons.Left && downHitInfo != null)
            {
                Size dragSize = SystemInformation.DragSize;
                // The rectangle is centred on the press point. Example: with a 4 by 4 drag size
                // and a press at (100, 50), it covers x 98 to 101 and y 48 to 51, so moving to
                // (102, 50) leaves it and starts the drag.
                Rectangle dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - dragSize.Width / 2,
                    downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

                if (!dragRect.Contains(new Point(e.X, e.Y)))
                {
                    DataObject dataObject = CreateDataObject();
                    view.GridControl.DoDragDrop(dataObject, allowedEffect);

                    // Reset after DoDragDrop returns so further moves do not start another drag;
                    // the move event is then marked handled.
                    downHitInfo = null;
                    DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }

        private DataObject CreateDataObject()
        {
            DataObject dataObject = new DataObject();
            var items = GetItemsFromSelection();
            var filePaths = getFilePaths(items);
            dataObject.SetData(DataFormats.FileDrop, filePaths);
            return dataObject;
        }
    }
}
