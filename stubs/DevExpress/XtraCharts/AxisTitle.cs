// Stand-in for DevExpress (DevExpress.XtraCharts.AxisTitle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class AxisTitle : ChartElement {
    public string Text { get; set; }
    public DevExpress.Utils.DefaultBoolean Visibility { get; set; }
}
