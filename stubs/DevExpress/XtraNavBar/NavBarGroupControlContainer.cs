// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarGroupControlContainer): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar;

public class NavBarGroupControlContainer : Panel {
    public NavBarGroup OwnerGroup { get; set; }
}
