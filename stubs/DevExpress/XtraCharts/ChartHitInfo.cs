// Stand-in for DevExpress (DevExpress.XtraCharts.ChartHitInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

/// <summary>What lies at a point of the chart; the stand-in draws no points, so it finds none.</summary>
public class ChartHitInfo {
    public ChartHitInfo(Series series, SeriesPoint seriesPoint) { Series = series; SeriesPoint = seriesPoint; }
    public Series Series { get; }
    public SeriesPoint SeriesPoint { get; }
    public bool InSeries => Series != null;
}
