// Stand-in for DevExpress (DevExpress.XtraBars.ItemClickEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
