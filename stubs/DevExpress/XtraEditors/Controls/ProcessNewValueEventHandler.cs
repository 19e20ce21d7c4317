// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ProcessNewValueEventHandler): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls;

public delegate void ProcessNewValueEventHandler(object sender, ProcessNewValueEventArgs e);
