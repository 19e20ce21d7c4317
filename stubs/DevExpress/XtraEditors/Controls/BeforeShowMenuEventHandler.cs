// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.BeforeShowMenuEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public delegate void BeforeShowMenuEventHandler(object sender, BeforeShowMenuEventArgs e);
