/*
 * Lists order access scopes numbered by declaration order, from alle = 0 to nur_eigene_Aufträge =
 * 3. Only alle carries a Description.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Rechtegruppe.Enums
{
    [Serializable()]
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum Auftrags_Rechte
    {
        [Description("entsprechend Firmenfilter")]
        alle,

        nur_eigene_Firma,

        nur_eigene_Abteilung,

        nur_eigene_Aufträge
    }
}
