/*
 * Vehicle kind, Kfz or Fahrrad, with values 0 and 1 and DescriptionAttribute labels.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum Fahrzeugart
    {
        [Description("Kfz")]
        Kfz,
        [Description("Fahrrad")]
        Fahrrad
    }
}
