// Stand-in for DevExpress (DevExpress.XtraBars.PopupControlContainer): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars;

public class PopupControlContainer : PanelControl {
    ToolStripDropDown dropDown;
    public BarManager Manager { get; set; }
    public void ShowPopup(Point screenPosition) { dropDown = new ToolStripDropDown(); dropDown.Items.Add(new ToolStripControlHost(this) { AutoSize = false, Size = Size }); dropDown.Show(screenPosition); }
    public void HidePopup() => dropDown?.Close();
}
