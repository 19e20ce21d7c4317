// Stand-in for DevExpress (DevExpress.Utils.DragDrop.DragDropReorderingOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.DragDrop;

public static class DragDropReorderingOptions {
    public static DefaultBoolean DenyReorderingForSortedOrFilteredDataView { get; set; }
    public static DefaultBoolean DenyReorderingForDataTableWithAutoIncrementColumns { get; set; }
}
