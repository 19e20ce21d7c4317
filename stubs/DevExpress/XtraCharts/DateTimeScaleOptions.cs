// Stand-in for DevExpress (DevExpress.XtraCharts.DateTimeScaleOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class DateTimeScaleOptions : ChartElement {
    public ScaleMode ScaleMode { get; set; }
}
