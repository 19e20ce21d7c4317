/*
 * Opens a modal detail form when the user clicks a data point of a chart. The form receives the
 * chart's data source, a copy of the clicked series and the point's argument.
 */
using DevExpress.XtraCharts;
using System.Windows.Forms;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    class ChartDetailInitializer
    {
        private readonly ChartControl chartControlMain;

        public ChartDetailInitializer(ChartControl chartControlMain)
        {
            this.chartControlMain = chartControlMain;

            // Runtime hit testing lets CalcHitInfo report the series and point under the cursor.
            chartControlMain.RuntimeHitTesting = true;
            chartControlMain.MouseClick += ChartControlOnMouseClick;
        }

        private void ChartControlOnMouseClick(object sender, MouseEventArgs mouseEventArgs)
        {
            var hitInfo = ((ChartControl)sender).CalcHitInfo(mouseEventArgs.X, mouseEventArgs.Y);
            // Clicks on axes, the legend or empty plot area give no series point and do nothing.
            if (ClickedOnMainSeries(hitInfo))
            {
                var detailForm = new Forms.MitarbeiterauslastungDetail();
                detailForm.ShowModalFor(chartControlMain.DataSource, (Series)hitInfo.Series.Clone(), hitInfo.SeriesPoint.Argument);
            }
        }

        private bool ClickedOnMainSeries(ChartHitInfo hitInfo)
        {
            return hitInfo.SeriesPoint != null;
        }
    }
}
