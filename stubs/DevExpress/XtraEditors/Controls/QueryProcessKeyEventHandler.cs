// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.QueryProcessKeyEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public delegate void QueryProcessKeyEventHandler(object sender, QueryProcessKeyEventArgs e);
