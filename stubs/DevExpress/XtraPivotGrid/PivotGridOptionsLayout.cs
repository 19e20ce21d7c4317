// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridOptionsLayout): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid;

namespace DevExpress.XtraPivotGrid;

public class PivotGridOptionsLayout {
    public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    public bool StoreVisualOptions { get; set; } = true;
}
