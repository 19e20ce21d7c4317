// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.CloseUpEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls;

public class CloseUpEventArgs : EventArgs {
    public CloseUpEventArgs(object value, bool acceptValue, PopupCloseMode closeMode) { Value = value; AcceptValue = acceptValue; CloseMode = closeMode; }
    public object Value { get; set; }
    public bool AcceptValue { get; set; }
    public PopupCloseMode CloseMode { get; }
}
