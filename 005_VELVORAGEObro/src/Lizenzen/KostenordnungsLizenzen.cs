/*
 * Lists licence codes for fee schedules, each with a Description naming a German state or another
 * schedule such as HOAI or Leistungsverzeichnis.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Lizenzen
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum KostenordnungsLizenzen
    {
        /// <summary>
        /// No member sets a value, so the numbers follow declaration order from BSBE = 0 to BSHO =
        /// 17. Inserting or reordering members shifts the number of every later member.
        /// </summary>
        [Description("Berlin")]
        BSBE,

        [Description("Brandenburg")]
        BSBR,

        [Description("Baden-Württemberg")]
        BSBW,

        [Description("Bremen")]
        BSHB,

        [Description("Gutachterausschuss Heilbronn")]
        BSGH,

        [Description("Hessen")]
        BSHE,

        [Description("Mecklenburg-Vorpommern")]
        BSMV,

        [Description("Niedersachsen")]
        BSNS,

        [Description("Nordrhein-Westfalen")]
        BSNW,

        [Description("Garmeza")]
        BSRG,

        [Description("Rheinland-Pfalz")]
        BSRP,

        [Description("Saarland")]
        BSSA,

        [Description("Schleswig-Holstein")]
        BSSH,

        [Description("Sachsen")]
        BSSN,

        [Description("Sachsen-Anhalt")]
        BSST,

        [Description("Thüringen")]
        BSTH,

        [Description("Leistungsverzeichnis")]
        BSLV,

        [Description("HOAI")]
        BSHO
    }
}
