// Stand-in for DevExpress (DevExpress.XtraEditors.HyperlinkClickEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors;

public class HyperlinkClickEventArgs : EventArgs {
    public HyperlinkClickEventArgs(string link) { Link = link; }
    public string Link { get; }
}
