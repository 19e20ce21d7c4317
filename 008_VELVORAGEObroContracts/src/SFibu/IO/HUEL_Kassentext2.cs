/*
 * Same two-value shape as the other Kassentext enums, but without the TypeConverter attribute.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public enum HUEL_Kassentext2
    {
        Standard = 0,
        Lagebezeichnung = 1,
    }
}
