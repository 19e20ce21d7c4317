// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ShowSummaryItemMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public enum ShowSummaryItemMode { Default, True, False }
