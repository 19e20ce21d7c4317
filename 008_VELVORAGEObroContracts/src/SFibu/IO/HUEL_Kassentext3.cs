/*
 * Two choices: Standard at 0, which is the default, and Datum_Rechnungsvorgang at 1.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum HUEL_Kassentext3
    {
        Standard = 0,
        Datum_Rechnungsvorgang = 1,
    }
}
