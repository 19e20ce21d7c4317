// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutControlGroup): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class LayoutControlGroup : LayoutGroup {
}
