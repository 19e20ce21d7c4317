/*
 * Fixes the slice colors of the employee-utilisation pie charts by passing SeriesColorInitializer
 * a map from the five category captions to colors.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraCharts;
using ML;

#endregion

internal class MitarbeiterAuslastungSeriesColorInitializer : SeriesColorInitializer
{
    /// <summary>
    /// Keys must equal the point arguments exactly, and two keys with the same text would throw
    /// while the dictionary is built.
    /// </summary>
    public MitarbeiterAuslastungSeriesColorInitializer(ChartControl chartControl) : base(chartControl,
        new Dictionary<string, Color>
        {
            { ml.ml_string(12270, "Urlaub / Freizeitausgleich"), Color.LightBlue },
            { ml.ml_string(12271, "nicht Auftragsbezogen"), Color.Orange },
            { ml.ml_string(1659, "Auftragsbezogen"), Color.LightGreen },
            { ml.ml_string(12272, "nicht erfasste Tagebuchstunden"), Color.Red },
            { ml.ml_string(1592, "Krank"), Color.Blue }
        })
    {
    }
}
