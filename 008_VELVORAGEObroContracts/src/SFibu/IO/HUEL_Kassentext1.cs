/*
 * Two choices with fixed values; Standard is 0 and is therefore the default.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum HUEL_Kassentext1
    {
        Standard = 0,
        Langbezeichnung_der_Auftragsart = 1,
    }
}
