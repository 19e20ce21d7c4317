/*
 * Enum of three scale choices, valued 0, 1 and 2 in declaration order.
 */
using MultiLang;

namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public enum Maßstäbe
    {
        _1_500,
        _1_1000,
        _1_2500
    }
}
