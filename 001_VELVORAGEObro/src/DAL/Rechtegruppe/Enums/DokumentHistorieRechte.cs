/*
 * Document history access levels, marked Serializable, using the custom enum type converter, each
 * with a German Description.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.DAL.Rechtegruppe.Enums
{
    [Serializable]
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum DokumentHistorieRechte
    {
        [Description("Ja")]
        Ja,

        [Description("Nein")]
        Nein,

        /// <summary>
        /// Only member whose Description differs from its name: yes, but without the user.
        /// </summary>
        [Description("Ja (ohne Benutzer)")]
        OhneBenutzer
    }
}
