/*
 * Starts dragging the selected files out of the grid once the mouse, held down on a row, leaves
 * the system drag rectangle. MouseDown records where the left button went down. MouseMove compares
 * the pointer with that point and then hands the files to both the move controller and the drag
 * call.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using VELVORA.GEObüro.Aktenfinder.Models;

using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Aktenfinder.Initializer;
internal class GridDragNDropInitializer
{
    /// <summary>
    /// Null whenever no drag is armed, and set only by a left press on a row.
    /// </summary>
    private GridHitInfo downHitInfo = null;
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
        downHitInfo = null;
        GridHitInfo hitInfo = gridView.CalcHitInfo(new Point(e.X, e.Y));

        if(e.Button == MouseButtons.Left && hitInfo.InRow)
            downHitInfo = hitInfo;
    }

    private void gridView_MouseMove(object sender, MouseEventArgs e)
    {
        if(e.Button == MouseButtons.Left && downHitInfo != null)
        {
            Size dragSize = SystemInformation.DragSize;
            // A rectangle of SystemInformation.DragSize centred on the press. With a 4×4 size and
            // a press at (100,50), it spans x 98–101, so moving to (103,50) starts the drag.
            Rectangle dragRect = new Rectangle(new Point(
                downHitInfo.HitPoint.X - dragSize.Width / 2, downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

            if(!dragRect.Contains(new Point(e.X, e.Y)))
            {
                IAkte[] dragData = GetDragData(gridView);
                dragDropController.Akten = dragData;
                // DoDragDrop blocks until the drop ends. Clearing downHitInfo afterwards stops a
                // second drag from the same press.
                gridView.GridControl.DoDragDrop(dragData, DragDropEffects.Move);
                downHitInfo = null;
                DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }
        }
    }

    private IAkte[] GetDragData(GridView view)
    {
        int[] selectedRows = view.GetSelectedRows();

        // Without a selection array, only the row under the press is dragged.
        if(selectedRows == null)
        {
            var row = view.GetRow(downHitInfo.RowHandle) as IAkte;
            return [row];
        }
        else
        {
            int selectedRowCount = selectedRows.Length;
            var list = new IAkte[selectedRowCount];
            for(int i = 0; i < selectedRowCount; i++)
            {
                list[i] = view.GetRow(selectedRows[i]) as IAkte;
            }
            return list;
        }
    }
}
