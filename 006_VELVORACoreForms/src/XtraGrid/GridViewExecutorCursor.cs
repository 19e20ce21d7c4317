/*
 * Shows a hand cursor while the mouse is over a data cell whose column the manager's Executor can
 * execute, and the default cursor elsewhere. Subscribe attaches the MouseMove handler at most
 * once, even when it is called repeatedly.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.XtraGrid
{
    internal class GridViewExecutorCursor
    {
        private readonly AutoGridColumnManager autoGridColumnManager;


        public GridViewExecutorCursor(AutoGridColumnManager autoGridColumnManager)
        {
            this.autoGridColumnManager = autoGridColumnManager;
        }

        public void Subscribe(GridView view)
        {
            view.MouseMove -= view_MouseMove_SetzeMausCursorByAusführbareSpalte;
            view.MouseMove += view_MouseMove_SetzeMausCursorByAusführbareSpalte;
        }

        private void view_MouseMove_SetzeMausCursorByAusführbareSpalte(object sender, MouseEventArgs e)
        {
            // Without an Executor the cursor is left unchanged.
            if (autoGridColumnManager.Executor is object)
            {
                var view = (GridView)sender;

                // The current screen mouse position is converted into grid-control coordinates for
                // hit testing, instead of using the point carried by the event.
                var pt = view.GridControl.PointToClient(Control.MousePosition);
                var info = view.CalcHitInfo(pt);
                autoGridColumnManager.GridControl.Cursor = info is object && info.Column is object && info.InRowCell && autoGridColumnManager.Executor.CanExecute(info.Column.FieldName) ? Cursors.Hand : Cursors.Default;
            }
        }
    }
}
