/*
 * Four choices numbered 0 to 3; they share names with KontonamenAusgabe, but als_Auftrag is 1
 * here.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public enum KontonamenAusgabe1
    {
        aus,
        als_Auftrag,
        als_Sachkonto,
        als_Finanzposition,
    }
}
