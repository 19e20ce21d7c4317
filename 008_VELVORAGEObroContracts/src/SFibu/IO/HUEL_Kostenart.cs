/*
 * Two choices with fixed values; Standard is 0 and is therefore the default.
 */
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public enum HUEL_Kostenart
    {
        Standard = 0,
        Leistungsparagraph = 1,
    }
}
