/*
 * Appointment access rights: owner, global or appointment member; Serializable, custom type
 * converter, and each Description repeats the member name.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.DAL.Rechtegruppe.Enums
{
    [Serializable]
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum TerminzugriffsRecht
    {
        [Description("Besitzer")]
        Besitzer,

        [Description("Global")]
        Global,

        [Description("Terminmitglied")]
        Terminmitglied
    }
}
