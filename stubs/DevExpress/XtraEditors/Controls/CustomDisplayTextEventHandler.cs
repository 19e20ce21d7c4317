// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
