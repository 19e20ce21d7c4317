// Stand-in for DevExpress (DevExpress.XtraCharts.ChartElement): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

/// <summary>Base of the parts of a chart; they keep what is set.</summary>
public abstract class ChartElement : ISupportInitialize {
    public void BeginInit() { }
    public void EndInit() { }
}
