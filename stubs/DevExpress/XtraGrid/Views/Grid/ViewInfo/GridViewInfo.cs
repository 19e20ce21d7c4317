// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo;

public class GridViewInfo : DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo {
    readonly GridView view;
    public GridViewInfo(GridView view) { this.view = view; }
    public int CalcRowHeight(Graphics graphics, int rowHandle, int visibleIndex, int level) => GetActualMinRowHeight(false);
    public int GetActualMinRowHeight(bool useCache) => view.GridControl?.Grid.RowTemplate.Height ?? 22;
    /// <summary>The rows the grid shows, with their bounds.</summary>
    public GridRowInfoCollection RowsInfo { get { var rows = new GridRowInfoCollection(); var grid = view.GridControl?.Grid; if (grid != null) foreach (DataGridViewRow r in grid.Rows) if (r.Displayed) { var info = new GridDataRowInfo { RowHandle = r.Index, Bounds = grid.GetRowDisplayRectangle(r.Index, false) }; foreach (var c in view.VisibleColumns) info.Cells.Add(new GridCellInfo { Column = c, Editor = c.RealColumnEdit }); rows.Add(info); } return rows; } }
    public GridRowInfo GetGridRowInfo(int rowHandle) => RowsInfo.FindRow(rowHandle);
    /// <summary>The height the view needs to show all its rows and the column headers, at most the height of the given bounds.</summary>
    public int CalcRealViewHeight(Rectangle viewRect, bool fullHeight) { var grid = view.GridControl?.Grid; var headers = grid != null && grid.ColumnHeadersVisible ? grid.ColumnHeadersHeight : 0; var height = headers + view.RowCount * GetActualMinRowHeight(false) + 2; return Math.Min(height, viewRect.Height); }
}
