/*
 * Lists the process-visibility levels, from deaktiviert (0) to nur_eigene_Vorgänge (4), numbered
 * in declaration order.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace VELVORA.GEObüro.Auftragsboard.Dal
{
    [TypeConverter(typeof(VELVORA.Core.ComponentModel.GenericEnumConverter))]
    public enum Vorgangs_Rechte
    {
        deaktiviert,
        [Description("entsprechend Firmenfilter")]
        alle,
        nur_eigene_Firma,
        nur_eigene_Abteilung,
        nur_eigene_Vorgänge
    }
}
