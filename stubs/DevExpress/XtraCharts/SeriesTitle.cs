// Stand-in for DevExpress (DevExpress.XtraCharts.SeriesTitle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class SeriesTitle : ChartElement {
    public string Text { get; set; }
}
