// Stand-in for DevExpress (DevExpress.XtraTab.TabPageChangedEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTab;

public class TabPageChangedEventArgs : EventArgs {
    public TabPageChangedEventArgs(XtraTabPage page) { Page = page; }
    public XtraTabPage Page { get; }
}
