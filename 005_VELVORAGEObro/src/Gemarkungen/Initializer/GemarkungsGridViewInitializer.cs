/*
 * Adds row dragging and edit rules to the location grid view, and reports focus changes to the
 * controller. A left mouse press on a row is stored in downHitInfo. Once the pointer leaves a
 * system drag box around that point, the selected DataRows are handed to DoDragDrop as a Move.
 * Editors never open on columns whose field name starts with "#". Row focus changes set the
 * controller's CurrentLocation unless data is loading.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.GEObüro.Gemarkungen.Forms;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    internal class GemarkungsGridViewInitializer
    {
        private readonly IGemarkungsExplorer gemarkungsExplorer;
        private readonly IGemarkungController gemarkungController;
        private readonly GridView gridView;
        /// <summary>
        /// Set by MouseDown only for a left press inside a row, and cleared after each drag. A
        /// non-null value means a drag may start.
        /// </summary>
        private GridHitInfo downHitInfo;

        public GemarkungsGridViewInitializer(GridView gridView, IGemarkungController gemarkungController, IGemarkungsExplorer gemarkungsExplorer)
        {
            this.gemarkungsExplorer = gemarkungsExplorer;
            this.gemarkungController = gemarkungController;
            this.gridView = gridView;
            this.gridView.FocusedRowChanged += gridView_FocusedRowChanged;
            this.gridView.ShowingEditor += gridView_ShowingEditor;
            this.gridView.MouseDown += gridView_MouseDown; ;
            this.gridView.MouseMove += gridView_MouseMove;
        }

        private void gridView_MouseDown(object sender, MouseEventArgs e)
        {
            var view = sender as GridView;
            // Reset on every press, so a press on a header or empty area leaves no drag pending.
            downHitInfo = null;

            GridHitInfo hitInfo = view.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            if(e.Button == MouseButtons.Left && hitInfo.InRow)
                downHitInfo = hitInfo;
        }

        DataRow[] GetDragData(GridView view)
        {
            int[] selection = view.GetSelectedRows();
            DataRow[] rows;
            // With no selection array, the row under the original press is used alone. Otherwise
            // each selected handle becomes its DataRow, in selection order.
            if(selection == null)
            {
                DataRow row = view.GetDataRow(downHitInfo.RowHandle);
                rows = new DataRow[] { row };
            }
            else
            {
                int count = selection.Length;
                rows = new DataRow[count];
                for(int i = 0; i < count; i++)
                    rows[i] = view.GetDataRow(selection[i]);
            }
            return rows;
        }

        void gridView_MouseMove(object sender, MouseEventArgs e)
        {
            GridView view = (GridView)sender;
            if(e.Button == MouseButtons.Left && downHitInfo != null)
            {
                System.Drawing.Size dragSize = SystemInformation.DragSize;
                // The box has the system DragSize centred on the press point. For a 4 by 4 size
                // and a press at (100,50), it spans x 98 to 101 and y 48 to 51, so moving to
                // (102,50) starts the drag.
                System.Drawing.Rectangle dragRect = new System.Drawing.Rectangle(
                    new System.Drawing.Point(downHitInfo.HitPoint.X - dragSize.Width / 2, downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);
                if(!dragRect.Contains(new System.Drawing.Point(e.X, e.Y)))
                {
                    DataRow[] dragRows = GetDragData(view);
                    // DoDragDrop returns only when the drag operation ends. The pending press is
                    // then cleared, so further moves do not start a second drag.
                    view.GridControl.DoDragDrop(dragRows, DragDropEffects.Move);
                    downHitInfo = null;
                    // The mouse move that started the drag is marked as handled for the grid.
                    DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }

        private void gridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            DevExpress.XtraGrid.Columns.GridColumn column = ((GridView)sender).FocusedColumn;
            // Cancels editing for every "#"-prefixed field, such as "#Adresse", and leaves other
            // columns editable.
            e.Cancel = column.FieldName.StartsWith("#");
        }

        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Focus moves made while the controller is loading data do not change CurrentLocation.
            if(!gemarkungController.IsLoadingData)
            {
                gemarkungController.CurrentLocation = gemarkungsExplorer.GetFocusedDataRow();
            }
        }
    }
}
