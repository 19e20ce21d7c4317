/*
 * Enum of Anrede values; each carries a MultiLang description with a numeric key and a default
 * text.
 */
using VELVORA.Core.ComponentModel;
using System.ComponentModel;

namespace VELVORA.GEObüro.Contracts.Data
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum ANREDE
    {
        [MultiLang.ml_Description(1, "Herr")]
        Herr,
        [MultiLang.ml_Description(2, "Frau")]
        Frau,
        [MultiLang.ml_Description(3, "Divers")]
        Divers
    }
}
