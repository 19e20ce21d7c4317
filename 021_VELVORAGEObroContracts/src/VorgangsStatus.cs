/*
 * Status values for a Vorgang, valued 0 to 4 in order. Each has an ml_Description text shown
 * through GenericEnumConverter.
 */
using VELVORA.Core.ComponentModel;
using MultiLang;

namespace VELVORA.GEObüro.Contracts
{
    [System.ComponentModel.TypeConverter(typeof(GenericEnumConverter))]
    public enum VorgangsStatus
    {
        [ml_Description(1720, "wartet")]
        wartet,
        [ml_Description(2807, "geschlossen")]
        geschlossen,
        [ml_Description(2808, "überschritten")]
        überschritten,
        [ml_Description(1722, "einfach")]
        einfach,
        [ml_Description(1723, "geplant")]
        geplant
    }
}
