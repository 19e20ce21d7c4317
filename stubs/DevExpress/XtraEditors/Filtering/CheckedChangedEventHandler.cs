// Stand-in for DevExpress (DevExpress.XtraEditors.Filtering.CheckedChangedEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Filtering;

public delegate void CheckedChangedEventHandler(object sender, CheckedChangedEventArgs e);
