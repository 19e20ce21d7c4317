// Stand-in for DevExpress (DevExpress.Data.RowDeletedEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data;

public delegate void RowDeletedEventHandler(object sender, RowDeletedEventArgs e);
