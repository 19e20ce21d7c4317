/*
 * Participant status with explicit values 0 to 4 and lowercase labels. Wartet and Geplant also
 * appear in GrenztermineStatus, but there they are 3 and 0, so never cast between the two enums.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum GrenztermineBeteiligteStatus
    {
        [Description("wartet")]
        Wartet = 0,

        [Description("geschlossen")]
        Geschlossen = 1,

        [Description("überschritten")]
        Überschritten = 2,
            
        [Description("einfach")]
        Einfach = 3,

        [Description("geplant")]
        Geplant = 4
    }
}
