/*
 * Cancels opening an editor on a focused, non-read-only cell that already holds a value, so only
 * null or DBNull cells can be edited in place.
 */
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.ComponentModel;

namespace VELVORA.Core.Forms.Initializer;

public class GridViewCellShouldBeReadOnlyIfNotEmptyInitializer
{
    private readonly GridView view;

    public GridViewCellShouldBeReadOnlyIfNotEmptyInitializer(GridView view)
    {
        this.view = view;
        this.view.ShowingEditor += GridView1_ShowingEditor;
    }

    private void GridView1_ShowingEditor(object sender, CancelEventArgs e)
    {
        if (view.FocusedColumn != null && !view.FocusedColumn.ReadOnly)
        {
            var cellValue = view.GetRowCellValue(view.FocusedRowHandle, view.FocusedColumn);
            // Any other value, including 0 or an empty string, counts as filled and blocks
            // editing.
            e.Cancel = cellValue != null && cellValue is not DBNull;
        }
    }
}
