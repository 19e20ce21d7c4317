/*
 * Fixes the slice colors of the employees-today pie chart by mapping its four presence captions to
 * colors for SeriesColorInitializer; each point argument must be one of these keys.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraCharts;
using ML;

#endregion

internal class MitarbeiterHeuteSeriesColorInitializer : SeriesColorInitializer
{
    public MitarbeiterHeuteSeriesColorInitializer(ChartControl chartControl) : base(chartControl,
        new Dictionary<string, Color>
        {
            { ml.ml_string(4827, "Anwesend"), Color.LightGreen },
            { ml.ml_string(1820, "Urlaub"), Color.Orange },
            { ml.ml_string(1592, "Krank"), Color.Red },
            { ml.ml_string(4826, "Abwesend"), Color.Blue }
        })
    {
    }
}
