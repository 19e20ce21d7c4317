// Stand-in for DevExpress (DevExpress.XtraCharts.ChartTitle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class ChartTitle : ChartElement {
    public string Text { get; set; }
    public StringAlignment Alignment { get; set; }
    public DevExpress.Utils.DefaultBoolean Visibility { get; set; }
}
