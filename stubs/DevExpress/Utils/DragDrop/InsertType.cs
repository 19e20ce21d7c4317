// Stand-in for DevExpress (DevExpress.Utils.DragDrop.InsertType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.DragDrop;

public enum InsertType {
    None
}
