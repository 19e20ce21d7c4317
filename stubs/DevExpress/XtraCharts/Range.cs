// Stand-in for DevExpress (DevExpress.XtraCharts.Range): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

/// <summary>The shown or whole stretch of an axis.</summary>
public class Range : ChartElement {
    public bool Auto { get; set; } = true;
    public object MinValue { get; private set; }
    public object MaxValue { get; private set; }
    public void SetMinMaxValues(object minValue, object maxValue) { MinValue = minValue; MaxValue = maxValue; Auto = false; }
}
