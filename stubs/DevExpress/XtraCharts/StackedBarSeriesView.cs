// Stand-in for DevExpress (DevExpress.XtraCharts.StackedBarSeriesView): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class StackedBarSeriesView : SeriesViewBase {
    public override ViewType ViewType => ViewType.StackedBar;
    public FillStyle FillStyle { get; } = new FillStyle();
}
