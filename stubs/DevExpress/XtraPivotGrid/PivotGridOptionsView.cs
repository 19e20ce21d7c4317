// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridOptionsView): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraPivotGrid;

public class PivotGridOptionsView {
    public bool ShowCustomTotalsForSingleValues { get; set; }
    public bool ShowGrandTotalsForSingleValues { get; set; }
    public bool ShowTotalsForSingleValues { get; set; }
    public int RowTreeOffset { get; set; }
    public int RowTreeWidth { get; set; }
    public bool ShowColumnTotals { get; set; } = true;
}
