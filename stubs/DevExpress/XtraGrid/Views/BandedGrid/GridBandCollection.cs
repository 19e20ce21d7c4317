// Stand-in for DevExpress (DevExpress.XtraGrid.Views.BandedGrid.GridBandCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Views.BandedGrid;

public class GridBandCollection : Collection<GridBand> {
    public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
}
