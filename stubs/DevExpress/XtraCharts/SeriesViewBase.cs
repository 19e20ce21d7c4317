// Stand-in for DevExpress (DevExpress.XtraCharts.SeriesViewBase): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

/// <summary>How a series is shown; the stand-in draws none.</summary>
public abstract class SeriesViewBase : ChartElement {
    public abstract ViewType ViewType { get; }
    /// <summary>A new view of the given kind.</summary>
    public static SeriesViewBase Create(ViewType viewType) => viewType switch {
        ViewType.Pie => new PieSeriesView(),
        ViewType.Pie3D => new Pie3DSeriesView(),
        _ => new StackedBarSeriesView(),
    };
}
