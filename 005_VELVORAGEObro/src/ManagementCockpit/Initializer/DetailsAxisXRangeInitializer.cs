/*
 * Each time the chart's bound data changes, sets the X axis to the detail chart's minimum and
 * maximum from the IAuftragController, so the visible window equals the whole range.
 */
using DevExpress.XtraCharts;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region


#endregion

internal class DetailsAxisXRangeInitializer
{
    public DetailsAxisXRangeInitializer(ChartControl chart, IAuftragController auftragController)
    {
        chart.BoundDataChanged += (_, _) =>
        {
            var axisX = ((XYDiagram)chart.Diagram).AxisX;
            var min = auftragController.DetailChartMinValue;
            var max = auftragController.DetailChartMaxValue;
            axisX.VisualRange.SetMinMaxValues(min, max);
            axisX.WholeRange.SetMinMaxValues(min, max);
        };
    }
}
