// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base;

public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
