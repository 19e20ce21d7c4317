// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);
