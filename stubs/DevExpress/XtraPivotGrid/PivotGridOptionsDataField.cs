// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridOptionsDataField): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraPivotGrid;

public class PivotGridOptionsDataField {
    public PivotDataArea Area { get; set; }
    public int AreaIndex { get; set; } = -1;
    public int RowHeaderWidth { get; set; }
}
