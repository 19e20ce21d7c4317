/*
 * Enum of selectable reasons, valued 0 to 5 in declaration order and ending with Sonstiges.
 */
using MultiLang;

namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public enum Gründe
    {
        Eigentümer,
        Recht,
        Erbbauberechtigt,
        Gefahr,
        Vollmacht,
        Sonstiges
    }
}
