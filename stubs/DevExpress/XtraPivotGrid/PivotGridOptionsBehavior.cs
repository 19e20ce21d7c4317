// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridOptionsBehavior): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraPivotGrid;

public class PivotGridOptionsBehavior {
    public bool CopyToClipboardWithFieldValues { get; set; }
}
