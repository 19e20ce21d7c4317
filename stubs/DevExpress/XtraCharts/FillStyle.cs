// Stand-in for DevExpress (DevExpress.XtraCharts.FillStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

/// <summary>How a pie or bar is filled.</summary>
public class FillStyle : ChartElement {
    public FillMode FillMode { get; set; }
}
