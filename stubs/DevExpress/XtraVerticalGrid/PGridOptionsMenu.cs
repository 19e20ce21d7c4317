// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.PGridOptionsMenu): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid;

public class PGridOptionsMenu {
    public bool EnableContextMenu { get; set; }
}
