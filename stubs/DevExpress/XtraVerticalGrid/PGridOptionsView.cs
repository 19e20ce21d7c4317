// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.PGridOptionsView): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid;

public class PGridOptionsView {
    public DevExpress.Utils.DefaultBoolean AllowReadOnlyRowAppearance { get; set; }
}
