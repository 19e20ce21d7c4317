// Stand-in for DevExpress (DevExpress.Utils.LayoutUpgradeEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public delegate void LayoutUpgradeEventHandler(object sender, LayoutUpgradeEventArgs e);
