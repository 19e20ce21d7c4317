// Stand-in for DevExpress (DevExpress.Utils.DragDrop.DragDropActions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.DragDrop;

[Flags]
public enum DragDropActions { None = 0, Copy = 1, Move = 2, Link = 4, All = 7 }
