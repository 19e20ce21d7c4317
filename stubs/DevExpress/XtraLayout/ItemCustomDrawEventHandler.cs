// Stand-in for DevExpress (DevExpress.XtraLayout.ItemCustomDrawEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public delegate void ItemCustomDrawEventHandler(object sender, ItemCustomDrawEventArgs e);
