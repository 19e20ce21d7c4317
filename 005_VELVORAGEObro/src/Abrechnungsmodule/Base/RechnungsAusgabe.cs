/*
 * Describes one invoice output setup: a display name, the invoice type, template files for the
 * RTF, HTML table and Ansatz documents, and how table values are shown. It also holds the article
 * GUIDs added to new Ansätze and whether Ansatz data goes to Kostat. The attributes control how it
 * is ordered, labelled and edited in a property view, and ToString shows the name. Equality covers
 * only part of these settings.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using VELVORA.GEObüro.Windows.Forms.Design;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    [Serializable]
    [TypeConverter(typeof(ExtendedPropertyConverter))]
    public class RechnungsAusgabe
    {
        /// <summary>
        /// Starts with a localized default name; together with the setter check, Name never becomes
        /// null or empty.
        /// </summary>
        private string name = ml.ml_string(2794, "Rechnungsausgabe");

        [PropertyOrder(1)]
        public string Name
        {
            get { return name; }
            set
            {
                // Null or empty names throw an ArgumentException whose message is the localized
                // word for Name.
                if (String.IsNullOrEmpty(value))
                {
                    throw new ArgumentException(ml.ml_string(1118, "Name"));
                }
                name = value;
            }
        }

        /// <summary>
        /// DefaultValue does not assign the value by itself; it marks Angebot as the default that
        /// designers and serializers compare against.
        /// </summary>
        [PropertyOrder(2), DefaultValue(RechnungsArten.Angebot)]
        public VELVORA.GEObüro.Contracts.RechnungsArten Rechnungsart { get; set; }

        [Editor(typeof(VorlagenPfadEditor), typeof(UITypeEditor))]
        [ml_DisplayName(5470, "RTF-Ausgabedatei")]
        [Description("Angabe welche Datei aus Ihrem Vorlagenverzeichnis für die aktive Rechnungsausgabe genutzt werden soll. Zuweisung muss nicht erfolgen, wenn die Rechnungsausgabe der Standard RTF-Vorlage entsprechen soll.")]
        [PropertyOrder(5), DefaultValue(null)]
        public string RtfDatei { get; set; }

        [Editor(typeof(VorlagenPfadHtmlEditor), typeof(UITypeEditor))]
        [ml_DisplayName(5471, "Html-Tabellendatei")]
        [Description("Hier wird die gewünschte HTML-Tabellendatei aus dem Vorlagenverzeichnis ausgewählt. Zuweisung muss nicht erfolgen, wenn die Rechnungsausgabe der Standard Detail-Vorlage entsprechen soll.")]
        [PropertyOrder(4), DefaultValue(null)]
        public string HtmlRechnungstabellenDatei { get; set; }
      
        [ml_DisplayName(5139, "Tabellenwerte anzeigen")]
        [ml_Description(5140, "Hier legen Sie fest, wie die Eingabewerte einer Tabellenberechnung angezeigt werden sollen.")]
        [PropertyOrder(3), DefaultValue(null)]
        public Abrechnungsart.TABELLENWERTE? TabellenwerteAusgabe { get; set; }

        [ml_DisplayName(5472, "Ansatz RTF-Vorlage")]
        [Description("Nach dem Erzeugen einzelner Rechnungsausgaben können Detailinformationen des Ansatzes in einem gesonderten Dokument ausgegeben werden. Die zu verwendende Vorlage kann hier hinterlegt werden. Ein Beispiel finden Sie unter .\\Demo\\Vorlagen\\Rechnung\\Ansatz.rtf (Bitte auch das .\\Include-Verzeichnis mit kopieren.)")]
        [Editor(typeof(VorlagenPfadEditor), typeof(UITypeEditor))]
        [PropertyOrder(6)]
        public string AnsatzRtfVorlage { get; set; }

        [DisplayName("Artikel-Guid für neue Ansätze")]
        [Description("Wenn über den Auftrag ein neuer Ansatz erstellt wird werden die hier angegebenen Artikel-Guids (Komma getrennt) dem neuen Ansatz hinzugefügt.")]
        [PropertyOrder(6)]
        public string AddGuidToNewAnsätze { get; set; }

        [DisplayName("Übergabe der Ansatzdaten an Kostat")]
        [Description("Wenn 'Ja', werden die Ansatzdaten an Kostat übergeben.")]
        [PropertyOrder(7)]
        [DefaultValue(true)]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool ÜbergabeAnKostat { get; set; }

        public RechnungsAusgabe()
        {
            global::Initializer.InitDefaults(this, false);
        }

        /// <summary>
        /// Null-aware comparison: two nulls or the same reference match, and otherwise the first
        /// argument's Equals decides.
        /// </summary>
        bool isEqual(object o1, object o2)
        {            
            return (o1 == o2) || (o1 != null && o1.Equals(o2));
        }

        public override bool Equals(object obj)
        {
            // Compares only AnsatzRtfVorlage, HtmlRechnungstabellenDatei, Name, Rechnungsart and
            // RtfDatei, so TabellenwerteAusgabe, AddGuidToNewAnsätze and ÜbergabeAnKostat do not
            // affect equality; other types fall back to reference equality.
            if (obj is RechnungsAusgabe)
            {
                RechnungsAusgabe rsAusgabe = (RechnungsAusgabe)obj;
                return isEqual(rsAusgabe.AnsatzRtfVorlage, AnsatzRtfVorlage) && isEqual(rsAusgabe.HtmlRechnungstabellenDatei, HtmlRechnungstabellenDatei) && 
                    isEqual(rsAusgabe.Name, Name) && isEqual(rsAusgabe.Rechnungsart, Rechnungsart) && isEqual(rsAusgabe.RtfDatei, RtfDatei);
            }
            else
            {
                return base.Equals(obj);
            }
        }

        /// <summary>
        /// Returns object's identity hash, not one built from the fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns the name as the display text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
