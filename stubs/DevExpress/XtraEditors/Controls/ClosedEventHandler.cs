// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ClosedEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);
