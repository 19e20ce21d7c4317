// Stand-in for DevExpress (DevExpress.Data.RowDeletingEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data;

public delegate void RowDeletingEventHandler(object sender, RowDeletingEventArgs e);
