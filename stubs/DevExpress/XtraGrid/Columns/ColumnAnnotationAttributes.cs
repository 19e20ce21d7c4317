// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.ColumnAnnotationAttributes): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Columns;

public class ColumnAnnotationAttributes {
    public bool HasDisplayAttribute { get; set; }
    /// <summary>The display name that the data annotations give the column.</summary>
    public string Name { get; set; }
}
