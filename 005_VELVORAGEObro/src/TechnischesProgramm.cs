/*
 * Settings for an external program that is opened through the file type registration: a display
 * name, file types, default and new file names, parameters and search paths. Dateityp and
 * TechPfade are the stored, editable strings. Dateitypen and Pfade are built from them on each
 * read; they are hidden from the property grid and are not XML-serialised. ToString gives the
 * one-line summary shown for the entry.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro
{
    [TypeConverter(typeof(ExtendedPropertyConverter))]
    public class TechnischesProgramm
    {
        /// <summary>
        /// Reused buffer for Pfade; each read clears it and refills it from TechPfade.
        /// </summary>
        private TechnischeDatenPfadCollection datenPfad;

        [Browsable(false)]
        [XmlIgnore]
        public string[] Dateitypen
        {
            get
            {
                // Without a semicolon, the text is returned untrimmed as the only element. An
                // empty or null Dateityp gives a one-element array holding that value.
                if (string.IsNullOrEmpty(Dateityp) || !Dateityp.Contains(";"))
                {
                    return new string[] { Dateityp };
                }
                // Each part is trimmed, but empty parts are kept. "*.dwg; *.dxf" gives "*.dwg" and
                // "*.dxf", and "a;;b" gives three entries with an empty one in the middle.
                return Dateityp.Split(";".ToCharArray()).Select(s => s.Trim()).ToArray();
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public TechnischeDatenPfadCollection Pfade
        {
            get
            {
                if (datenPfad == null)
                {
                    datenPfad = new TechnischeDatenPfadCollection();
                }
                // The list is rebuilt from TechPfade here, so a collection assigned through the
                // setter is replaced on the next read, and collections returned earlier change
                // too.
                datenPfad.Clear();
                string[] pfade = TechPfade.Split(new char[] { ';' });
                if (pfade.Length != 0)
                {
                    foreach (string eintrag in pfade)
                    {
                        string pfad = eintrag.Trim();
                        // Blank entries are dropped and missing trailing backslashes are added:
                        // "C:\A; ;D:\B\" yields "C:\A\" and "D:\B\".
                        if (pfad.Length > 0)
                        {
                            if (pfad[pfad.Length - 1] != '\\')
                            {
                                datenPfad.Add(new TechnischerDatenPfad(pfad + "\\"));
                            }
                            else
                            {
                                datenPfad.Add(new TechnischerDatenPfad(pfad));
                            }
                        }
                    }
                }
                return datenPfad;
            }
            set
            {
                datenPfad = value;
            }
        }

        /// <summary>
        /// Yields "Bezeichnung:Dateityp". The localized file-name label and DefaultDateiname follow
        /// only when that name is non-empty, for example "CAD:*.dwg; Dateiname:plan.dwg" with the
        /// default label text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder(Bezeichnung);
            builder.Append(":");
            builder.Append(Dateityp);
            if (DefaultDateiname.Length > 0)
            {
                builder.Append(ml.ml_string(1862, "; Dateiname:"));
                builder.Append(DefaultDateiname);
            }
            return builder.ToString();
        }

        [ml_Category(282, "Daten")]
        [ml_Description(5612, "Freie Bezeichnung des technischen Programms. Die  hier hinterlegte Bezeichnung wird im Menü Aufträge und im Kontextmenü auftauchen, um das Programm zu identifizieren.")]
        [ml_DisplayName(1449, "Bezeichnung")]
        public string Bezeichnung { get; set; } = "";

        [ml_Category(282, "Daten")]
        [ml_Description(5613, "Angabe des Dateityps. Dieser Dateityp muss in Windows so registriert sein, dass beim \"Öffnen\" einer solchen Datei das zugehörige Programm aufgerufen wird. GEObüro benutzt hier nur Funktionalität des Betriebssystems, und weiß letztlich nichts von den Programmen.")]
        [ml_DisplayName(8788, "Dateityp")]
        public string Dateityp { get; set; } = "";

        [ml_Category(282, "Daten")]
        [ml_Description(5614, "Angabe des Dateinamen, der im technischen Datenverzeichnis geöffnet werden soll. Die Angabe von Platzhaltern (Variablen) ist möglich.")]
        [ml_DisplayName(5615, "Standard Dateiname")]
        public string DefaultDateiname { get; set; } = "";

        [ml_Category(282, "Daten")]
        [ml_Description(5616, "wenn Sie hier einen Dateinamen angeben, wird eine neue Datei erzeugt, sofern keine vorhandene gefunden wird. Die Angabe von Platzhaltern (Variablen) ist möglich.")]
        [ml_DisplayName(5617, "Neuer Dateiname")]
        public string Neu { get; set; } = "";

        [ml_Category(282, "Daten")]
        [ml_DisplayName(5453, "Parameter")]
        [ml_Description(5454, "Parameter des Befehls.")]
        public string Parameter { get; set; } = string.Empty;

        private TechnischeDatenPfadCollection technDatenPfade = new TechnischeDatenPfadCollection();

        /// <summary>
        /// Semicolon-separated list that the Pfade getter parses.
        /// </summary>
        [ml_Category(282, "Daten")]
        [Editor(typeof(VELVORA.GEObüro.Parameter.GEObüroEinstellungen.TechnPfadEditor), typeof(UITypeEditor))]
        [ml_DisplayName(5618, "spezielle Pfade")]
        [ml_Description(5619, "Hier werden spezielle Pfade definiert, die nach Dateien des Dateityp durchsucht werden sollen. Wird hier keine entsprechende Datei gefunden, so wird in den globalen Datenpfaden gesucht. Die Angabe von Platzhaltern (Variablen) ist möglich.")]
        public string TechPfade { get; set; } = "";

        public TechnischesProgramm()
        {
        }
    }
}
