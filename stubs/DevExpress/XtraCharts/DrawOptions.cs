// Stand-in for DevExpress (DevExpress.XtraCharts.DrawOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

/// <summary>How a series point is drawn.</summary>
public class DrawOptions {
    public Color Color { get; set; }
}
