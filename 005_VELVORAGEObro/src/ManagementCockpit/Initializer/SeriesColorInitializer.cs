/*
 * Colors each drawn series point by looking up its argument in the given map; an argument that is
 * not in the map makes the indexer throw.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraCharts;

#endregion

internal class SeriesColorInitializer
{
    public SeriesColorInitializer(ChartControl chartControl, Dictionary<string, Color> argumentColorDict)
    {
        chartControl.CustomDrawSeriesPoint += (_, e) =>
            e.SeriesDrawOptions.Color = argumentColorDict[e.SeriesPoint.Argument];
    }
}
