// Stand-in for DevExpress (DevExpress.XtraEditors.SplitContainerControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class SplitContainerControl : SplitContainer {
    // Each side is a SplitGroupPanel (as in DevExpress) filling the Windows Forms splitter panel, so designer code can
    // cast it to ISupportInitialize and add its controls to it.
    public SplitContainerControl() {
        base.Panel1.Controls.Add(Panel1);
        base.Panel2.Controls.Add(Panel2);
    }
    public new SplitGroupPanel Panel1 { get; } = new SplitGroupPanel();
    public new SplitGroupPanel Panel2 { get; } = new SplitGroupPanel();
    public bool Horizontal { get => Orientation == Orientation.Vertical; set => Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
    public int SplitterPosition { get => SplitterDistance; set => SplitterDistance = value; }
    public new SplitFixedPanel FixedPanel { get => (SplitFixedPanel)(int)base.FixedPanel; set => base.FixedPanel = (FixedPanel)(int)value; }
    public SplitPanelVisibility PanelVisibility { get => Panel1Collapsed ? SplitPanelVisibility.Panel2 : Panel2Collapsed ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both; set { Panel1Collapsed = value == SplitPanelVisibility.Panel2; Panel2Collapsed = value == SplitPanelVisibility.Panel1; } }
}
