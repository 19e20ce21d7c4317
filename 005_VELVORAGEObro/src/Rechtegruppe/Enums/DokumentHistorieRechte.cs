/*
 * Lists document-history access choices Ja = 0, Nein = 1 and OhneBenutzer = 2, each with a
 * Description label.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Rechtegruppe.Enums
{
    [Serializable()]
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum DokumentHistorieRechte
    {
        [Description("Ja")]
        Ja,

        [Description("Nein")]
        Nein,

        [Description("Ja (ohne Benutzer)")]
        OhneBenutzer,
    }
}
