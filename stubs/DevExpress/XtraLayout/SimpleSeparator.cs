// Stand-in for DevExpress (DevExpress.XtraLayout.SimpleSeparator): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class SimpleSeparator : BaseLayoutItem {
}
