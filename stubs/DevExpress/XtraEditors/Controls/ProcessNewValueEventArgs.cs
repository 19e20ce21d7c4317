// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ProcessNewValueEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls;

public class ProcessNewValueEventArgs : EventArgs {
    public ProcessNewValueEventArgs(object displayValue) { DisplayValue = displayValue; }
    public object DisplayValue { get; set; }
    public bool Handled { get; set; }
}
