// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutTabPageChangingEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public delegate void LayoutTabPageChangingEventHandler(object sender, LayoutTabPageChangingEventArgs e);
