// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridField): plain Windows Forms, no look and feel of its own.
using DevExpress.PivotGrid.DataBinding;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraPivotGrid;

public class PivotGridField : DevExpress.PivotGrid.Internal.IPivotGridField {
    public string Name { get; set; }
    public string FieldName { get; set; }
    public string Caption { get; set; }
    public RepositoryItem FieldEdit { get; set; }
    public DataBindingBase DataBinding { get; set; }
    public PivotArea Area { get; set; }
    public PivotGridAllowedAreas AllowedAreas { get; set; } = PivotGridAllowedAreas.All;
    public bool Visible { get; set; } = true;
    public PivotSortMode SortMode { get; set; }
    public FormatInfo CellFormat { get; } = new FormatInfo();
}
