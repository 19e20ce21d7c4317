// Stand-in for DevExpress (DevExpress.XtraGrid.Views.BandedGrid.BandedGridView): plain Windows Forms, no look and feel of its own.
// The bands only group column headers; the stand-in shows the columns as a plain grid view does.
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid;

public class BandedGridView : GridView {
    public GridBandCollection Bands { get; } = new GridBandCollection();
}
