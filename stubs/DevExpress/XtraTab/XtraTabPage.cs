// Stand-in for DevExpress (DevExpress.XtraTab.XtraTabPage): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTab;

public class XtraTabPage : TabPage {
    public XtraTabPageImageOptions ImageOptions { get; } = new XtraTabPageImageOptions();
}
