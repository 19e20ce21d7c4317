// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridFieldAppearances): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraPivotGrid;

public class PivotGridFieldAppearances {
    public AppearanceObject Cell { get; } = new AppearanceObject();
    public AppearanceObject Header { get; } = new AppearanceObject();
    public AppearanceObject Value { get; } = new AppearanceObject();
}
