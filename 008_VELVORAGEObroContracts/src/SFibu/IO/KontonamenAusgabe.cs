/*
 * Three choices with implicit values 0 to 2; aus is 0 and is the default.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public enum KontonamenAusgabe
    {
        aus,
        als_Kostenstelle,
        als_Auftrag
    }
}
