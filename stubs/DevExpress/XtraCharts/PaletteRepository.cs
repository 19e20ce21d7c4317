// Stand-in for DevExpress (DevExpress.XtraCharts.PaletteRepository): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class PaletteRepository : Dictionary<string, Palette> {
}
