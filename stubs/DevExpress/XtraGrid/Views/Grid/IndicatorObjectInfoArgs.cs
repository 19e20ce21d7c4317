// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.IndicatorObjectInfoArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class IndicatorObjectInfoArgs {
    public bool IsRowIndicator { get; set; }
    public int ImageIndex { get; set; } = -1;
}
