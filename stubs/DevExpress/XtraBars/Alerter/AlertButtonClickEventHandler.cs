// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertButtonClickEventHandler): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Alerter;

public delegate void AlertButtonClickEventHandler(object sender, AlertButtonClickEventArgs e);
