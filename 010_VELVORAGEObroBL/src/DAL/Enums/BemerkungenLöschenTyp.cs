/*
 * Remark deletion scope: all remark fields or only the tab page.
 */
using System.ComponentModel;

namespace VELVORA.GEObüro.DAL.Enums
{
    public enum BemerkungenLöschenTyp
    {
        [Description("<alle Bemerkungsfelder>")]
        alleBemerkungsfelder,

        [Description("<nur Registerkarte>")]
        nurRegisterkarte
    }
}
