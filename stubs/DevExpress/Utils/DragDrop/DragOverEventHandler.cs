// Stand-in for DevExpress (DevExpress.Utils.DragDrop.DragOverEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.DragDrop;

public delegate void DragOverEventHandler(object sender, DragOverEventArgs e);
