// Stand-in for DevExpress (DevExpress.XtraCharts.SeriesLabelBase): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

/// <summary>The text pattern of a series' point labels.</summary>
public class SeriesLabelBase : ChartElement {
    public string TextPattern { get; set; } = "";
}
