// Stand-in for DevExpress (DevExpress.XtraLayout.EmptySpaceItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class EmptySpaceItem : BaseLayoutItem {
}
