// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutGroupEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class LayoutGroupEventArgs : EventArgs {
    public LayoutGroupEventArgs(LayoutGroup group) { Group = group; }
    public LayoutGroup Group { get; }
}
