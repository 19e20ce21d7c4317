// Stand-in for DevExpress (DevExpress.XtraCharts.PaletteEntry): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class PaletteEntry {
    public PaletteEntry(Color color) { Color = color; }
    public Color Color { get; set; }
}
