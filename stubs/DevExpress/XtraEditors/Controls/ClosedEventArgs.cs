// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ClosedEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls;

public class ClosedEventArgs : EventArgs {
    public ClosedEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }
    public PopupCloseMode CloseMode { get; }
}
