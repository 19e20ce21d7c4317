// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Events.PopupMenuShowingEventHandler): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid.Events;

public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
