// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridFooterCellInfoArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid;

public class GridFooterCellInfoArgs {
    public GridColumnSummaryItem SummaryItem { get; set; }
}
