// Stand-in for DevExpress (DevExpress.XtraCharts.SeriesPointCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class SeriesPointCollection : List<SeriesPoint> {
}
