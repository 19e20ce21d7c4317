/*
 * Colors a chart's points at draw time through the chart's custom-draw event: each point whose
 * argument equals exactly "abgerechnet" is drawn green, and every other point firebrick.
 */
using DevExpress.XtraCharts;
using System.Drawing;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    class AbgerechnetColorInitializer
    {
        public AbgerechnetColorInitializer(ChartControl chart)
        {
            chart.CustomDrawSeriesPoint += chart_CustomDrawSeriesPoint;
        }
        void chart_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            e.SeriesDrawOptions.Color = e.SeriesPoint.Argument == "abgerechnet" ? Color.Green : Color.Firebrick;
        }
    }
}
