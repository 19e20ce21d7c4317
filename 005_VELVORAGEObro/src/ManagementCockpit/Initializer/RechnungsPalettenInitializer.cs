/*
 * Replaces every palette of the invoice chart with a single one-entry palette, "Rechnung", and
 * selects it, so series colored from the palette are all drawn green.
 */
using DevExpress.XtraCharts;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using System.Drawing;

#endregion

internal class RechnungsPalettenInitializer
{
    public RechnungsPalettenInitializer(ChartControl rechnungsChart)
    {
        rechnungsChart.PaletteRepository.Clear();
        rechnungsChart.PaletteRepository.Add("Rechnung",
            new Palette("Rechnung", new[] { new PaletteEntry(Color.Green) }));

        rechnungsChart.PaletteName = "Rechnung";
    }
}
