// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Rows.RowProperties): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid.Rows;

public class RowProperties {
    public string FieldName { get; set; }
    public bool AllowEdit { get; set; } = true;
    public RepositoryItem RowEdit { get; set; }
    /// <summary>The type of the property the row shows.</summary>
    public Type RowType { get; set; }
}
