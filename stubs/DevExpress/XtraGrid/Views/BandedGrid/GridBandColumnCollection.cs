// Stand-in for DevExpress (DevExpress.XtraGrid.Views.BandedGrid.GridBandColumnCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Views.BandedGrid;

public class GridBandColumnCollection : Collection<BandedGridColumn> {
    readonly GridBand band;
    public GridBandColumnCollection(GridBand band) { this.band = band; }
    protected override void InsertItem(int index, BandedGridColumn item) { item.OwnerBand = band; base.InsertItem(index, item); }
}
