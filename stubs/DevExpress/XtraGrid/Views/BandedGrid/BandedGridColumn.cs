// Stand-in for DevExpress (DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.BandedGrid;

public class BandedGridColumn : GridColumn {
    /// <summary>The band whose header stands above the column.</summary>
    public GridBand OwnerBand { get; internal set; }
}
