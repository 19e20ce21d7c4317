// Stand-in for DevExpress (DevExpress.Utils.DragDrop.DragDropEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.DragDrop;

public delegate void DragDropEventHandler(object sender, DragDropEventArgs e);
