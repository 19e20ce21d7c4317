// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ProcessNewValueEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public delegate void ProcessNewValueEventHandler(object sender, ProcessNewValueEventArgs e);
