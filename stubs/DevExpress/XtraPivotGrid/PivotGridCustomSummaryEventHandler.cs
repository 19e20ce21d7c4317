// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridCustomSummaryEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPivotGrid;

public delegate void PivotGridCustomSummaryEventHandler(object sender, PivotGridCustomSummaryEventArgs e);
