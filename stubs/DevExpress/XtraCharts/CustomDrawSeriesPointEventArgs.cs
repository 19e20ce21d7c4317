// Stand-in for DevExpress (DevExpress.XtraCharts.CustomDrawSeriesPointEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class CustomDrawSeriesPointEventArgs : EventArgs {
    public CustomDrawSeriesPointEventArgs(Series series, SeriesPoint seriesPoint) { Series = series; SeriesPoint = seriesPoint; }
    public Series Series { get; }
    public SeriesPoint SeriesPoint { get; }
    public DrawOptions SeriesDrawOptions { get; } = new DrawOptions();
}
