// Stand-in for DevExpress (DevExpress.XtraLayout.TabbedControlGroup): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class TabbedControlGroup : TabbedGroup {
}
