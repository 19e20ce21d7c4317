/*
 * Creates the single 3D pie series for the employees-today chart. Arguments come from the Name
 * column, rows with the same argument are summed over Anzahl, and labels show argument and value
 * without decimals, so a value of 3 for X reads "X - 3".
 */
namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using DevExpress.XtraCharts;

#endregion

internal class MitarbeiterHeuteSeriesFactory : ISeriesFactory
{
    #region ISeriesFactory Members

    public Series[] CreateSeries()
    {
        var pieSeries = new Series("Anzahl", ViewType.Pie3D)
        {
            ArgumentDataMember = "Name",
            ShowInLegend = false
        };
        pieSeries.QualitativeSummaryOptions.SummaryFunction = "SUM([Anzahl])";
        pieSeries.Label.TextPattern = "{A} - {V:n0}";
        pieSeries.LegendTextPattern = "";
        ((Pie3DSeriesView)pieSeries.View).PieFillStyle.FillMode =
            DevExpress.XtraCharts.FillMode3D.Solid;
        var series = pieSeries;
        return [series];
    }

    #endregion
}
