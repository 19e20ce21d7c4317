/*
 * Fee zones numbered from H1 = 1 to H10 = 10, each with its Roman numeral as Description. There is
 * no zero member, so default(Honorarzone) is 0, which names no zone.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.HOAI.Enums
{
    [Serializable]
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum Honorarzone
    {
        [Description("I")]
        H1 = 1,
        [Description("II")]
        H2,
        [Description("III")]
        H3,
        [Description("IV")]
        H4,
        [Description("V")]
        H5,
        [Description("VI")]
        H6,
        [Description("VII")]
        H7,
        [Description("VIII")]
        H8,
        [Description("IX")]
        H9,
        [Description("X")]
        H10
    }
}
