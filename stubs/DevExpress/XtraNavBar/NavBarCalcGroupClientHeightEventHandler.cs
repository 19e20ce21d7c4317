// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarCalcGroupClientHeightEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public delegate void NavBarCalcGroupClientHeightEventHandler(object sender, NavBarCalcGroupClientHeightEventArgs e);
