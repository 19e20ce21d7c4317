/*
 * Lists the time-range choices for searches: absolute, relative and named calendar periods, each
 * labelled through ml_Description with a number and German text.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Suche.Enums
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum Zeitbereich
    {
        /// <summary>
        /// No member sets a value, so the numbers run in declaration order from absolut = 0 to
        /// last_Woche = 10. Reordering the members changes these numbers.
        /// </summary>
        [ml_Description(4813, "absolut")]
        absolut,

        [ml_Description(4814, "relativ")]
        relativ,

        [ml_Description(4815, "lfd. Monat")]
        lfd_Monat,

        [ml_Description(4582, "Vormonat")]
        Vormonat,

        [ml_Description(4816, "lfd. Quartal")]
        lfd_Quartal,

        [ml_Description(4817, "Vorquartal")]
        Vorquartal,

        [ml_Description(4818, "lfd. Jahr")]
        lfd_Jahr,

        [ml_Description(4584, "Vorjahr")]
        Vorjahr,

        [ml_Description(4819, "lfd. Woche")]
        lfd_Woche,

        [ml_Description(4820, "nächste Woche")]
        next_Woche,

        [ml_Description(4821, "Vorwoche")]
        last_Woche,
    }
}
