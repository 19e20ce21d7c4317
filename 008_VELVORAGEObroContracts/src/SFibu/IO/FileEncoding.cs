/*
 * Output encoding choice with fixed values 0 to 2; Standard, the default, is described as the ANSI
 * code page.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum FileEncoding
    {
        [Description("ANSI-Codepage")]
        Standard = 0,
        UTF8_Ohne_BOM = 1,
        CP437 = 2,
    }
}
