// Stand-in for DevExpress (DevExpress.XtraEditors.HyperlinkClickEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);
