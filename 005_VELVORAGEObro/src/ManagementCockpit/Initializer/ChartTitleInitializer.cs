/*
 * Gives the chart one centered title that starts hidden, so nothing shows above the chart until
 * the title's Visibility is changed.
 */
using DevExpress.XtraCharts;
using System.Collections.Generic;
using System.Drawing;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    class ChartTitleInitializer
    {
        public ChartTitleInitializer(ChartControl chartControl)
        {
            var title = new ChartTitle();
            title.Alignment = StringAlignment.Center;
            title.Visibility = DevExpress.Utils.DefaultBoolean.False;
            chartControl.Titles.AddRange(new ChartTitle[]{ title });
        }
    }
}
