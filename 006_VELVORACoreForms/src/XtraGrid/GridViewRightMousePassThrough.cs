/*
 * Turns a right click on another editable grid cell into focus on that cell plus an open editor
 * that receives the click, so one right click reaches the cell's editor. This only happens while
 * the AutoGridColumnManager has an Executor. The mouse-down is marked handled, the old editor
 * closed, focus moved and the editor shown. The click is then replayed at the pointer as a left
 * press and release followed by a right press.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.XtraGrid
{
    /// <summary>
    /// Creates a seamless rightmouse passthrough in inteactive controls inside grid.
    /// </summary>
    internal class GridViewRightMousePassThrough
    {
        /// <summary>
        /// Only its Executor is read: the pass-through is active only while it is non-null.
        /// </summary>
        private AutoGridColumnManager autoGridColumnManager;

        public GridViewRightMousePassThrough(AutoGridColumnManager autoGridColumnManager)
        {
            this.autoGridColumnManager = autoGridColumnManager;
        }

        public void Subscribe(GridView view)
        {
            // Detach-then-attach keeps a single MouseDown subscription when Subscribe runs more
            // than once.
            view.MouseDown -= View_MouseDown_SetzeFokusAufZelleMitRechtsklick;
            view.MouseDown += View_MouseDown_SetzeFokusAufZelleMitRechtsklick;
        }

        private void View_MouseDown_SetzeFokusAufZelleMitRechtsklick(object sender, MouseEventArgs e)
        {
            DXMouseEventArgs me = DXMouseEventArgs.GetMouseArgs(e);
            // Mouse-downs already handled elsewhere are left alone.
            if (me.Handled)
            {
                return;
            }

            if (autoGridColumnManager.Executor != null && e.Button == MouseButtons.Right)
            {
                GridView view = sender as GridView;
                GridHitInfo hitInfo = view.CalcHitInfo(e.Location);
                if (view.OptionsBehavior.ReadOnly == false && hitInfo.InRowCell)
                {
                    // A right click on the cell that already has focus is left to normal handling,
                    // and only a click on another cell is redirected.
                    if (hitInfo.Column != view.FocusedColumn ||
                        hitInfo.RowHandle != view.FocusedRowHandle)
                    {
                        // Handled stops the grid's own processing of this mouse-down, and the
                        // current editor is closed before focus moves to the clicked cell.
                        me.Handled = true;
                        view.CloseEditor();
                        view.FocusedColumn = hitInfo.Column;
                        view.FocusedRowHandle = hitInfo.RowHandle;

                        // Begin edit
                        view.ShowEditor();

                        // Sende die Maus
                        DevExpress.XtraEditors.BaseEdit editor = view.ActiveEditor;
                        if (editor != null)
                        {
                            // Cursor.Position is in screen coordinates, and PointToClient converts
                            // it so the replayed clicks land where the pointer is inside the
                            // editor.
                            Point p = editor.PointToClient(Cursor.Position);
                            // Sende die Maus
                            editor.SendMouse(p, MouseButtons.Left);

                            // The left press and release activate the editor at that point, then
                            // the right press delivers the original button.
                            editor.SendMouseUp(p, MouseButtons.Left);
                            editor.SendMouse(p, MouseButtons.Right);
                        }
                    }
                }
            }
        }

    }
}
