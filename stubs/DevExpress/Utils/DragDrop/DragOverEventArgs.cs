// Stand-in for DevExpress (DevExpress.Utils.DragDrop.DragOverEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.DragDrop;

public class DragOverEventArgs : EventArgs {
    public InsertType InsertType { get; set; }
    public DragDropActions Action { get; set; } = DragDropActions.Move;
}
