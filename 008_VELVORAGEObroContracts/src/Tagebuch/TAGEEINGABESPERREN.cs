/*
 * Three choices numbered 1 to 3 with no 0 member, so default(TAGEEINGABESPERREN) is 0 and has no
 * name or Description.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts.Tagebuch
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum TAGEEINGABESPERREN
    {
        [Description("ohne Warnung")]
        ohne_Warnung = 1,
        [Description("mit Warnung")]
        mit_Warnung = 2,
        [Description("gesperrt")]
        gesperrt = 3
    }
}
