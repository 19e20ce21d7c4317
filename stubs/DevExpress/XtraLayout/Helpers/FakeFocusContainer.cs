// Stand-in for DevExpress (DevExpress.XtraLayout.Helpers.FakeFocusContainer): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout.Helpers;

public class FakeFocusContainer : Control {
}
