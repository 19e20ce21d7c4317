// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.CloseUpEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);
