/*
 * Holds the HIZ-NextGen export settings and builds them from installation parameters. The static
 * Converter sets Gkz from the GKZ key and parses consecutive ANREDE keys into the salutation
 * collection, using the same split rule as the CIP settings but stopping at the first empty key.
 * Converter does not read AbgabeartWählen or Format, so they keep their type defaults until the
 * property grid changes them. AnredenDef exposes the collection as IAnrede for consumers that only
 * know the interface.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using static VELVORA.GEObüro.IO.SFibu;
using VELVORA.GEObüro.ML;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>Die HIZ-NextGen Konfiguration für den Datenübergabeweg.
    /// </summary>
    public class Hiz2Einstellungen : BaseEinstellungen, IHiz2Einstellungen
    {
        #region  Felder

        /// <summary>
        /// The DefaultValue attribute on Format does not initialise this field, so an instance
        /// keeps the enum's zero value until Format is assigned.
        /// </summary>
        private VELVORA.GEObüro.Contracts.SFibu.IO.Hiz2Formate format;

        private AnredeCollection anredeCollection = new AnredeCollection();

        #endregion

        #region  Methoden

        /// <summary>Erstellt die Einstellungen zu diesem Datenübermittlungsweg aus den Settings der Einstellungen.</summary>
        public static Hiz2Einstellungen Converter()
        {
            // Gkz is set through the auto-property here, whereas the CIP Converter writes its
            // fields directly.
            var hiz2Einstellungen = new Hiz2Einstellungen
            {
                Gkz = Parameter.ReadInstallation("GKZ", false)
            };

            //ANREDE!

            for (var j = 0; j <= 100; ++j)
            {
                var s = Parameter.ReadInstallation("ANREDE" + j, false);
                // Keys are read upward from ANREDE0, at most 101 of them. The first empty key ends
                // reading, so a gap such as a missing ANREDE3 also hides ANREDE4 and every later
                // entry.
                if (s.Length == 0)
                    break;

                var split = s.Split(' ');
                // An entry with a single word is skipped without ending the loop.
                if (split.Length > 0 && split.Length > 1)
                {
                    var i = split.Length - 1;
                    // An entry whose last word is not an integer is skipped.
                    int convert;
                    // For "Herr 1", the last word gives key 1, and the remaining words, rejoined
                    // with single spaces, give the text "Herr".
                    if (!int.TryParse(split[i], out convert))
                        continue;

                    var z = "";
                    for (var k = 0; k < i; ++k)
                    {
                        if (k != 0)
                            z += " ";
                        z += split[k];
                    }

                    hiz2Einstellungen.anredeCollection.Add(new Anrede(convert, z));
                }
            }

            return hiz2Einstellungen;
        }

        #endregion

        #region  Einstellungen Propertys

        /// <summary>Die Gemeindekennzeichen.</summary>
        [ml_DisplayName(4444, "Gemeindekennziffer")]
        [ml_Description(4445, "Gemeindekennzeichen, numerisch, 2-stellig")]
        public string Gkz
        {
            get;
            set;
        }

        /// <summary>Die Anredenliste.</summary>
        [ml_Description(4446, "Zuordnung der Anrede zu den Anredeschlüsseln")]
        public AnredeCollection Anreden
        {
            // Replacing the collection also changes what AnredenDef yields, because AnredenDef
            // reads Anreden on every enumeration.
            get { return anredeCollection; }
            set { anredeCollection = value; }
        }

        /// <summary>Ermittelt/bestimmt, ob der Benutzer die Abgabeart beim Vergeben der Buchungszeichen auswählen können soll.</summary>
        [ml_DisplayName(4447, "Abgabeart wählen")]
        [TypeConverter(typeof(JaNeinConverter))]
        [ml_Description(4448, "Wenn aktiviert, wird beim Vergeben eines Buchungszeichens die Abgabeart nicht automatisch aus der Auftragsart bestimmt, sondern es kann manuell gewählt werden.")]
        [DefaultValue(false)]
        public bool AbgabeartWählen
        {
            get;
            set;
        }

        /// <summary>Ruft ab oder legt fest, welches Format die vergebenen Buchungszeichen besitzen sollen.
        /// </summary>
        [DefaultValue(Hiz2Formate.FFFFVVVP)]
        [ml_DisplayName(4449, "Buchungszeichenformat")]
        [ml_Description(4450, "Gibt an, welches Format die automatisch generierten Buchungszeichen besitzen sollen.\nF:\tAbgabeartnummer\nV:\tFortlaufendes Buchungszeichen\nP:\tPrüfziffer")]
        [TypeConverter(typeof(GenericEnumConverter))]
        public Hiz2Formate Format
        {
            get
            {
                return format;
            }

            set
            {
                format = value;
            }
        }

        #endregion

        #region  Anreden Interface

        /// <summary>Die AnredenCollection der Einstellungen ohne Business-Object.</summary>
        [Browsable(false)]
        public System.Collections.Generic.IEnumerable<IAnrede> AnredenDef
        {
            get
            {
                foreach (IAnrede a in Anreden)
                    yield return a;
            }
        }

        #endregion
    }
}
