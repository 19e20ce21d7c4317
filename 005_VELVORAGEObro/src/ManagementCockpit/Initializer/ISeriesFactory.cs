/*
 * Creates an array of DevExpress chart series for internal chart setup.
 */
using DevExpress.XtraCharts;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    internal interface ISeriesFactory
    {
        Series[] CreateSeries();
    }
}
