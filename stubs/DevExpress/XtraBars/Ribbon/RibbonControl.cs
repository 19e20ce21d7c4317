// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.RibbonControl): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon;

public class RibbonControl : Control {
    RibbonControl merged;
    public RibbonControl MergedRibbon => merged;
    public void MergeRibbon(RibbonControl ribbon) => merged = ribbon;
    public void UnMergeRibbon() => merged = null;
}
