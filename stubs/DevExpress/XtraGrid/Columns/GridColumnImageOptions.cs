// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.GridColumnImageOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Columns;

/// <summary>The image of a column header.</summary>
public class GridColumnImageOptions {
    public Image Image { get; set; }
}
