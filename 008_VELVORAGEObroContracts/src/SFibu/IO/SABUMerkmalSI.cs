/*
 * Two choices whose Descriptions swap which of SA and SE is paired with Rechnung.
 */
using System.ComponentModel;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public enum SABUMerkmalSI
    {
        [Description("SA = Rechnung, SE = Stornierung")]
        SARechnung,
        [Description("SA = Stornierung, SE = Rechnung")]
        SAStorno,
    }
}
