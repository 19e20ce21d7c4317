// Stand-in for DevExpress (DevExpress.Utils.DragDrop.DragDropEvents): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.DragDrop;

public class DragDropEvents : Component {
    public event DragOverEventHandler DragOver;
}
