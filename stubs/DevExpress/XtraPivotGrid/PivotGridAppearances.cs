// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridAppearances): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraPivotGrid;

public class PivotGridAppearances {
    public AppearanceObject TotalCell { get; } = new AppearanceObject();
    public AppearanceObject GrandTotalCell { get; } = new AppearanceObject();
}
