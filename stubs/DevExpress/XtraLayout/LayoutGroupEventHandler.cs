// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutGroupEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public delegate void LayoutGroupEventHandler(object sender, LayoutGroupEventArgs e);
