/*
 * Two choices; MitFührendenNullen is 0 and is therefore the default.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public enum RangeFormat
    {
        MitFührendenNullen,
        MitFolgendenLeerzeichen,
    }
}
