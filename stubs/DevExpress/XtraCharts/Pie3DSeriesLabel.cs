// Stand-in for DevExpress (DevExpress.XtraCharts.Pie3DSeriesLabel): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class Pie3DSeriesLabel : SeriesLabelBase {
}
