/*
 * Turns off automatic visual and whole ranges on a date-time X axis, so ranges that are set
 * explicitly are kept.
 */
using DevExpress.XtraCharts;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

internal class DetailAxisXInitializer
{
    public DetailAxisXInitializer(AxisX axis)
    {
        axis.DateTimeScaleOptions.ScaleMode = ScaleMode.Automatic;
        axis.VisualRange.Auto = false;
        axis.WholeRange.Auto = false;
    }
}
