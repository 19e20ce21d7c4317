// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.PGridOptionsBehavior): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid;

public class PGridOptionsBehavior {
    public PropertySort PropertySort { get; set; }
    public bool AllowSort { get; set; } = true;
    public bool ResizeRowHeaders { get; set; } = true;
    public bool ResizeRowValues { get; set; } = true;
}
