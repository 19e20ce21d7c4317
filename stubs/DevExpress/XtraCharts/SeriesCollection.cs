// Stand-in for DevExpress (DevExpress.XtraCharts.SeriesCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class SeriesCollection : List<Series> {
}
