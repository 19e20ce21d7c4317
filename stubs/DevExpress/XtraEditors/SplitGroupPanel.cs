// Stand-in for DevExpress (DevExpress.XtraEditors.SplitGroupPanel): plain Windows Forms, no look and feel of its own;
// one side of a SplitContainerControl, filling the Windows Forms splitter panel it sits in.

namespace DevExpress.XtraEditors;

public class SplitGroupPanel : PanelControl {
    public SplitGroupPanel() {
        Dock = DockStyle.Fill;
        BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
    }
}
