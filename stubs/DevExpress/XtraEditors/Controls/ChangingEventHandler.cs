// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ChangingEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
