// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls;

public class CustomDisplayTextEventArgs : EventArgs {
    public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
    public object Value { get; }
    public string DisplayText { get; set; }
}
