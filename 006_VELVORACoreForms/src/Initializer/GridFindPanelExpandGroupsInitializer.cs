/*
 * Whenever the row count changes while find-panel text is present, all groups are expanded so
 * matching rows are not hidden inside collapsed groups.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Initializer;

public class GridFindPanelExpandGroupsInitializer
{
    public GridFindPanelExpandGroupsInitializer(GridView gridView)
    {
        gridView.RowCountChanged += (_, __) =>
        {
            if (!string.IsNullOrEmpty(gridView.FindFilterText))
            {
                gridView.ExpandAllGroups();
            }
        };
    }
}
