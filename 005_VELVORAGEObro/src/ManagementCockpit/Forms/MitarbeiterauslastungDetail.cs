using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.ManagementCockpit.Forms
{
    /// <summary>
    /// Breaks one kind of time of the staff workload chart down by employee: the rows of the
    /// clicked series whose Art is the clicked argument, summed per employee.
    /// </summary>
    public class MitarbeiterauslastungDetail : XtraForm
    {
        private readonly ChartControl chartControl = new ChartControl { Dock = DockStyle.Fill };

        public MitarbeiterauslastungDetail()
        {
            Size = new Size(600, 450);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(chartControl);
        }

        public void ShowModalFor(object dataSource, Series series, string argument)
        {
            var filter = "Art = '" + argument.Replace("'", "''") + "'";
            series.FilterString = string.IsNullOrEmpty(series.FilterString) ? filter : "(" + series.FilterString + ") AND " + filter;
            series.ArgumentDataMember = "Mitarbeiter";
            series.View = new StackedBarSeriesView();
            Text = series.Name + " - " + argument;
            chartControl.Series.Clear();
            chartControl.Series.Add(series);
            chartControl.DataSource = dataSource;
            ShowDialog();
        }
    }
}
