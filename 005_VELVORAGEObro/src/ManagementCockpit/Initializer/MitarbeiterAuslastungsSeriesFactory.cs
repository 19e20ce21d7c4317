/*
 * Builds two pie series for the employee-utilisation chart, one for the previous month and one for
 * the current month. Both read one data source and split it by a filter.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using DevExpress.XtraCharts;

#endregion

using ML;

internal class MitarbeiterAuslastungsSeriesFactory : ISeriesFactory
{
    #region ISeriesFactory Members

    public Series[] CreateSeries()
    {
        var pieSeries1 = GetPieSeries(ml.ml_string(4582, "Vormonat"));
        var pieSeries2 = GetPieSeries(ml.ml_string(12269, "Aktueller Monat"));
        return [pieSeries1, pieSeries2];
    }

    #endregion

    private Series GetPieSeries(string dataFilter)
    {
        var pieSeries = GetStandardSeries(dataFilter, ViewType.Pie);
        pieSeries.ArgumentDataMember = "Art";
        var seriesTitles = ((PieSeriesView)pieSeries.View).Titles;
        seriesTitles.Add(new SeriesTitle { Text = "{S}" });
        ((PieSeriesView)pieSeries.View).FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
        pieSeries.Visible = true;
        // The series name doubles as the filter value, so rows appear only when their Zeitraum
        // equals that text exactly; the title shows the same text through {S}.
        pieSeries.FilterString = "Zeitraum = '" + dataFilter + "'";
        return pieSeries;
    }

    private Series GetStandardSeries(string seriesName, ViewType viewType)
    {
        var series = new Series(seriesName, viewType);
        series.ValueDataMembers.AddRange("Anzahl");
        // Rows with the same argument are summed, so two Art X rows with Anzahl 2 and 3 form one
        // slice labelled "X - 5".
        series.QualitativeSummaryOptions.SummaryFunction = "SUM([Anzahl])";
        series.Label.TextPattern = "{A} - {V}";
        series.ShowInLegend = false;
        return series;
    }
}
