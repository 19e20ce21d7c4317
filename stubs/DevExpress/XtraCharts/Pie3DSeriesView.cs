// Stand-in for DevExpress (DevExpress.XtraCharts.Pie3DSeriesView): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class Pie3DSeriesView : SeriesViewBase {
    public override ViewType ViewType => ViewType.Pie3D;
    public SeriesTitleCollection Titles { get; } = new SeriesTitleCollection();
    public FillStyle3D PieFillStyle { get; } = new FillStyle3D();
}
