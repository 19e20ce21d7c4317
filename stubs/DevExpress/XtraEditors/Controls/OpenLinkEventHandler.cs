// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.OpenLinkEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);
