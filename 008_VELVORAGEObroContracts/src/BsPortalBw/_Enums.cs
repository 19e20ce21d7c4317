/*
 * Three plain enums without explicit values, so each is numbered from 0 in declaration order; for
 * example Maßstäbe._1_1000 has the value 1, not 1000.
 */
namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public enum Gründe
    {
        Eigentümer,
        Recht,
        Erbbauberechtigt,
        Gefahr,
        Vollmacht,
        Sonstiges,
    }
    public enum KartenFormate
    {
        Pdf,
        Dxf,
        Nas,
        Papier,
    }
    public enum Maßstäbe
    {
        _1_500,
        _1_1000,
        _1_2500,
    }
}
