/*
 * Grouping modes Jahren, Adressen and Beidem with values 0 to 2, localised through ml_Description.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;
using MultiLang;

namespace VELVORA.GEObüro.Contracts
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum Gruppierungsart
    {
        [ml_Description(12266, "Jahren")]
        Jahren = 0,
        [ml_Description(437, "Adressen")]
        Adressen = 1,
        [ml_Description(12267, "Beidem")]
        Beidem = 2
    }
}
