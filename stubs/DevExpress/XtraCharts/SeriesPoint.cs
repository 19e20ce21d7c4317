// Stand-in for DevExpress (DevExpress.XtraCharts.SeriesPoint): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

/// <summary>One point of a series: its argument and its values.</summary>
public class SeriesPoint : ChartElement {
    public SeriesPoint(string argument, params double[] values) { Argument = argument; Values = values; }
    public string Argument { get; }
    public double[] Values { get; }
}
