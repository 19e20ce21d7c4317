// Stand-in for DevExpress (DevExpress.XtraCharts.PieSeriesView): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class PieSeriesView : SeriesViewBase {
    public override ViewType ViewType => ViewType.Pie;
    public SeriesTitleCollection Titles { get; } = new SeriesTitleCollection();
    public FillStyle FillStyle { get; } = new FillStyle();
}
