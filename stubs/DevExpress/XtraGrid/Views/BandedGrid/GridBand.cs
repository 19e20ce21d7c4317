// Stand-in for DevExpress (DevExpress.XtraGrid.Views.BandedGrid.GridBand): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.BandedGrid;

public class GridBand : Component {
    public GridBand() { Columns = new GridBandColumnCollection(this); }
    public string Name { get; set; }
    public string Caption { get; set; }
    public int Width { get; set; } = 75;
    public int MinWidth { get; set; }
    public int VisibleIndex { get; set; } = -1;
    public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    public GridBandColumnCollection Columns { get; }
    public override string ToString() => Caption ?? Name ?? "";
}
