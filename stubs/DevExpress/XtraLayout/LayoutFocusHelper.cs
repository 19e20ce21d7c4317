// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutFocusHelper): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class LayoutFocusHelper {
    public object SelectedComponent { get; set; }
}
