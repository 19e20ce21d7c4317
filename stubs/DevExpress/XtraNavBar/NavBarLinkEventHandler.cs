// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarLinkEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);
