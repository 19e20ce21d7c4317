using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Tests
{
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class AnsatzResults
    {
        /// <summary>
        /// Ergebnisse der Aggregationsstufe
        /// <b>KeineAufteilung</b>.
        /// </summary>
        public ResultDetails[] KeineAufteilung { get; set; }

        /// <summary>
        /// Ergebnisse der Aggregationsstufe
        /// <b>GesamtAufteilung</b>.
        /// </summary>
        public ResultDetails[] GesamtAufteilung { get; set; }

        /// <summary>
        /// Ergebnisse der Aggregationsstufe
        /// <b>EinzelAufteilung</b>.
        /// </summary>
        public ResultDetails[] EinzelAufteilung { get; set; }

        /// <summary>
        /// Returns an empty string so that the collapsed row in an expandable property grid shows
        /// no summary text next to the property name.
        /// </summary>
        public override string ToString() => string.Empty;
    }
}
