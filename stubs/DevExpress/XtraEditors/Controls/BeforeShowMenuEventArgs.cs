// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.BeforeShowMenuEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraEditors.Controls;

public class BeforeShowMenuEventArgs : EventArgs {
    public BeforeShowMenuEventArgs(DXPopupMenu menu) { Menu = menu; }
    public DXPopupMenu Menu { get; }
}
