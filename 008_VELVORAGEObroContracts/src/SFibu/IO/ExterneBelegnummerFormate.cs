/*
 * Two choices; Standard is 0 and is the default, and the Description of value 1 shows a
 * dot-separated pattern of three placeholders.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum ExterneBelegnummerFormate
    {
        Standard = 0,
        [Description("<Kundennr>.<Abgabeart>.<Rg-Nr>")]
        KundennrAbgabeartRgNr = 1,
    }
}
