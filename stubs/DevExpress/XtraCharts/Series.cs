// Stand-in for DevExpress (DevExpress.XtraCharts.Series): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class Series : SeriesBase, ICloneable {
    public Series() { }
    public Series(string name, ViewType viewType) : base(viewType) { Name = name; }
    public string Name { get; set; }
    public SeriesPointCollection Points { get; } = new SeriesPointCollection();
    /// <summary>A new series with the same settings and points.</summary>
    public object Clone() {
        var clone = new Series { Name = Name, View = View, Label = Label, ArgumentDataMember = ArgumentDataMember, SeriesDataMember = SeriesDataMember, ShowInLegend = ShowInLegend, Visible = Visible, CrosshairLabelPattern = CrosshairLabelPattern, ToolTipSeriesPattern = ToolTipSeriesPattern, LegendTextPattern = LegendTextPattern, SeriesPointsSorting = SeriesPointsSorting, FilterString = FilterString };
        clone.ValueDataMembers.AddRange(ValueDataMembers.ToArray());
        clone.QualitativeSummaryOptions.SummaryFunction = QualitativeSummaryOptions.SummaryFunction;
        clone.Points.AddRange(Points);
        return clone;
    }
    public override string ToString() => Name ?? "";
}
