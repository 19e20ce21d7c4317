// Stand-in for DevExpress (DevExpress.XtraGrid.Extensions.ColumnViewDragDropSource): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Extensions;

/// <summary>Names the rows of a column view as what a drag-and-drop behavior drags.</summary>
public class ColumnViewDragDropSource {
}
