/*
 * Enum of four map output formats, one of them paper, valued 0 to 3 in order.
 */
using MultiLang;

namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public enum KartenFormate
    {
        Pdf,
        Dxf,
        Nas,
        Papier
    }
}
