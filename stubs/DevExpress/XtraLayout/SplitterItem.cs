// Stand-in for DevExpress (DevExpress.XtraLayout.SplitterItem): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraLayout;

public class SplitterItem : BaseLayoutItem {
    public bool AllowHotTrack { get; set; }
    public DefaultBoolean IsCollapsible { get; set; }
    public bool IsCollapsed { get; set; }
    public int Position { get; set; }
    public SplitterItemResizeMode ResizeMode { get; set; }
    public bool Inverted { get; set; }
    public bool AllowHide { get; set; } = true;
    public SplitterItemFixedStyles FixedStyle { get; set; }
}
