// Stand-in for DevExpress (DevExpress.XtraCharts.Diagram): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

/// <summary>Where the series of a chart are laid out.</summary>
public abstract class Diagram : ChartElement {
}
