/*
 * Two versions with implicit values 0 and 1, each labelled through a DescriptionAttribute.
 */
using System.ComponentModel;

namespace VELVORA.GEObüro.Contracts
{
    [TypeConverter(typeof(VELVORA.Core.ComponentModel.GenericEnumConverter))]
    public enum DienstreiseVersion
    {
        [Description("Version 2021")]
        Before2022,
        [Description("Version 2022")]
        From2022
    }
}
