// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls;

public class ConvertEditValueEventArgs : EventArgs {
    public ConvertEditValueEventArgs(object value) { Value = value; }
    public object Value { get; set; }
    public bool Handled { get; set; }
}
