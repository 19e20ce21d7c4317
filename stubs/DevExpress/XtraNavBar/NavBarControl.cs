// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarControl): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar;

public class NavBarControl : Panel {
    public List<NavBarGroup> Groups { get; } = new List<NavBarGroup>();
}
