// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking2010.Views;

public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);
