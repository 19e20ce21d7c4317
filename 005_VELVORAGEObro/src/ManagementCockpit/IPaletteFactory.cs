/*
 * Creates a DevExpress chart Palette for internal chart setup.
 */
using DevExpress.XtraCharts;

namespace VELVORA.GEObüro.ManagementCockpit
{
    internal interface IPaletteFactory
    {
        Palette CreatePalette();
    }
}
