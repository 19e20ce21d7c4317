// Stand-in for DevExpress (DevExpress.XtraLayout.Utils.LayoutVisibility): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout.Utils;

public enum LayoutVisibility {
    Always, Never, OnlyInCustomization, OnlyInRuntime
}
