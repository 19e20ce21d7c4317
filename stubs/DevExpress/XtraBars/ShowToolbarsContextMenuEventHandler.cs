// Stand-in for DevExpress (DevExpress.XtraBars.ShowToolbarsContextMenuEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public delegate void ShowToolbarsContextMenuEventHandler(object sender, ShowToolbarsContextMenuEventArgs e);
