// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

/// <summary>The base of the layout items that hold a control.</summary>
public abstract class LayoutItem : BaseLayoutItem {
}
