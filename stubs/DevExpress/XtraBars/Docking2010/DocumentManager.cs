// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.DocumentManager): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views;

namespace DevExpress.XtraBars.Docking2010;

public class DocumentManager : Component {
    public Form MdiParent { get; set; }
    public event DocumentEventHandler DocumentActivate;
}
