/*
 * Replaces the chart's series with the given ones and binds the data source only when the
 * controller raises Loaded, refreshing the chart each time it does. Before the first Loaded, the
 * chart has its series but no data.
 */
using DevExpress.XtraCharts;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    class ChartInitializer
    {
        public ChartInitializer(ChartControl chart, ÜbersichtController controller, object dataSource, Series[] series)
        {
            chart.Series.Clear();
            chart.Series.AddRange(series);

            controller.Loaded += (object sender, EventArgs e) =>
            {
                chart.DataSource = dataSource;
                chart.RefreshData();
            };
        }
    }
}
