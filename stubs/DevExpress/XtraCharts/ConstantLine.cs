// Stand-in for DevExpress (DevExpress.XtraCharts.ConstantLine): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

/// <summary>A line across the diagram at a value of the axis.</summary>
public class ConstantLine : ChartElement {
    public ConstantLine() { }
    public ConstantLine(string name, object axisValue) { Name = name; AxisValue = axisValue; }
    public string Name { get; set; }
    public object AxisValue { get; set; }
}
