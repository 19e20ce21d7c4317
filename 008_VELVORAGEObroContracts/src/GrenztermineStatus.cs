/*
 * Appointment status with explicit values 0 to 4 and lowercase labels. Geplant is 0 here but 4 in
 * GrenztermineBeteiligteStatus.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum GrenztermineStatus
    {
        [Description("geplant")]
        Geplant = 0,

        [Description("geladen")]
        Geladen = 1,

        [Description("heute")]
        Heute = 2,

        [Description("wartet")]
        Wartet = 3,

        [Description("abgeschlossen")]
        Abgeschlossen = 4
    }
}
