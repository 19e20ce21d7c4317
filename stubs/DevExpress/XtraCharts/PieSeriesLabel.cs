// Stand-in for DevExpress (DevExpress.XtraCharts.PieSeriesLabel): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class PieSeriesLabel : SeriesLabelBase {
}
