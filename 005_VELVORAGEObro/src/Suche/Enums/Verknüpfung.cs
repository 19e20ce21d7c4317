/*
 * Lists the types of link between search conditions, each with an explicit number: Fertig = 0, Und
 * = 1, Oder = 2 and OderInKlammer = 3, labelled "(ODER)".
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Suche.Enums
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum Verknüpfung
    {
        [Description("Fertig")]
        Fertig = 0,

        [Description("UND")]
        Und = 1,

        [Description("ODER")]
        Oder = 2,

        [Description("(ODER)")]
        OderInKlammer = 3
    }
}
