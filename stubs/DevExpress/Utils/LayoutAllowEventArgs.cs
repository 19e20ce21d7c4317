// Stand-in for DevExpress (DevExpress.Utils.LayoutAllowEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils;

public class LayoutAllowEventArgs : EventArgs {
    public LayoutAllowEventArgs(string previousVersion) { PreviousVersion = previousVersion; }
    public string PreviousVersion { get; }
    public bool Allow { get; set; } = true;
}
