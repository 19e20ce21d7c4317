/*
 * Lists appointment access rights Besitzer = 0, Global = 1 and Terminmitglied = 2, each labelled
 * through ml_Description with a number and German text.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Rechtegruppe.Enums
{
    [Serializable()]
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum TerminzugriffsRecht
    {
        [ml_Description(4764, "Besitzer")]
        Besitzer,

        [ml_Description(4765, "Global")]
        Global,

        [ml_Description(4766, "Terminmitglied")]
        Terminmitglied,
    }
}
