// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo;

public class GridViewInfo {
    readonly GridView view;
    public GridViewInfo(GridView view) { this.view = view; }
    public int CalcRowHeight(Graphics graphics, int rowHandle, int visibleIndex, int level) => GetActualMinRowHeight(false);
    public int GetActualMinRowHeight(bool useCache) => view.GridControl?.Grid.RowTemplate.Height ?? 22;
    /// <summary>The rows the grid shows, with their bounds.</summary>
    public GridRowInfoCollection RowsInfo { get { var rows = new GridRowInfoCollection(); var grid = view.GridControl?.Grid; if (grid != null) foreach (DataGridViewRow r in grid.Rows) if (r.Displayed) { var info = new GridDataRowInfo { RowHandle = r.Index, Bounds = grid.GetRowDisplayRectangle(r.Index, false) }; foreach (var c in view.VisibleColumns) info.Cells.Add(new GridCellInfo { Column = c, Editor = c.RealColumnEdit }); rows.Add(info); } return rows; } }
    public GridRowInfo GetGridRowInfo(int rowHandle) => RowsInfo.FindRow(rowHandle);
}
