// Stand-in for DevExpress (DevExpress.XtraCharts.Axis): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class Axis : ChartElement {
    public AxisTitle Title { get; } = new AxisTitle();
    public Tickmarks Tickmarks { get; } = new Tickmarks();
    public ConstantLineCollection ConstantLines { get; } = new ConstantLineCollection();
    public Range VisualRange { get; } = new Range();
    public Range WholeRange { get; } = new Range();
    public DateTimeScaleOptions DateTimeScaleOptions { get; } = new DateTimeScaleOptions();
    public string VisibleInPanesSerializable { get; set; }
}
