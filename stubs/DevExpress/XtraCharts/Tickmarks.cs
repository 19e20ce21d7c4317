// Stand-in for DevExpress (DevExpress.XtraCharts.Tickmarks): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class Tickmarks : ChartElement {
    public bool Visible { get; set; } = true;
    public bool MinorVisible { get; set; } = true;
}
