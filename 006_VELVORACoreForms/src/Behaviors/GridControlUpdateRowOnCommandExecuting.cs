/*
 * Before any of the given commands runs, commits a pending cell edit in the grid's focused
 * GridView by closing the active editor and updating the current row, so the command sees the
 * edited value. Nothing happens when no editor is open or when the focused view is not a GridView.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Commands;

namespace VELVORA.Core.Forms.Behaviors
{
    public class GridControlUpdateRowOnCommandExecuting
    {
        public GridControlUpdateRowOnCommandExecuting(GridControl gridControl, params IDefaultCommand[] commands)
        {
            foreach (var command in commands)
            {
                command.Executing += (_, __) =>
                {
                    if (gridControl.FocusedView is GridView gridView)
                    {
                        UpdateRow(gridView);
                    }
                };
            }
        }

        private void UpdateRow(GridView gridView)
        {
            if (gridView.ActiveEditor != null)
            {
                gridView.CloseEditor();
                gridView.UpdateCurrentRow();
            }
        }
    }
}
