// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.QueryResultValueEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public delegate void QueryResultValueEventHandler(object sender, QueryResultValueEventArgs e);
