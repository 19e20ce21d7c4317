/*
 * Two choices; Standard is 0 and is the default, and ExterneBelegnummer is 1, with a spaced
 * Description for display.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum ExterneBelegnummerAusgabe
    {
        Standard = 0,
        [Description("Externe Belegnummer")]
        ExterneBelegnummer = 1,
    }
}
