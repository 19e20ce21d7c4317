// Stand-in for DevExpress (DevExpress.XtraEditors.HyperlinkClickEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class HyperlinkClickEventArgs : EventArgs {
    public HyperlinkClickEventArgs(string link) { Link = link; }
    public string Link { get; }
}
