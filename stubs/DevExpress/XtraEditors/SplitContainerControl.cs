// Stand-in for DevExpress (DevExpress.XtraEditors.SplitContainerControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class SplitContainerControl : SplitContainer {
    public bool Horizontal { get => Orientation == Orientation.Vertical; set => Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
    public int SplitterPosition { get => SplitterDistance; set => SplitterDistance = value; }
    public new SplitFixedPanel FixedPanel { get => (SplitFixedPanel)(int)base.FixedPanel; set => base.FixedPanel = (FixedPanel)(int)value; }
    public SplitPanelVisibility PanelVisibility { get => Panel1Collapsed ? SplitPanelVisibility.Panel2 : Panel2Collapsed ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both; set { Panel1Collapsed = value == SplitPanelVisibility.Panel2; Panel2Collapsed = value == SplitPanelVisibility.Panel1; } }
}
