/*
 * Lists three table choices with fixed values 0 to 2 and standard Description labels.
 */
using System.ComponentModel;


namespace VELVORA.GEObüro.Contracts.Data
{
    public enum StatistikTabellen
    {
        [Description("Auftragsart")]
        GBAuftragsart = 0,

        [Description("Vorgangsart")]
        GBVorgangsart = 1,

        [Description("Konto")]
        GBKonto = 2
    }
}
