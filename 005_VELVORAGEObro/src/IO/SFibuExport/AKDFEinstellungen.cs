/*
 * Holds the settings for the AKDF booking export: a two-digit municipality code, the mapping of
 * salutations to numeric keys, whether the levy type is picked by hand, and the format of
 * generated booking codes. The static Converter builds a fresh instance from installation
 * parameters named GKZ and ANREDE0, ANREDE1 and so on. It turns each salutation parameter into an
 * Anrede. AnredenDef exposes the same Anreden collection to callers that only need IAnrede.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class AKDFEinstellungen : BaseEinstellungen, Contracts.SFibu.IO.IAKDFEinstellungen
    {
        #region Felder

        /// <summary>
        /// Starts as an empty collection, so Anreden and AnredenDef have a collection to return
        /// until one is assigned.
        /// </summary>
        private IO.AnredeCollection anredeCollection = new();
        private Contracts.SFibu.IO.AKDFFormate format;

        #endregion


        #region Eigenschaften

        /// <summary>
        /// Gemeindekennziffer 
        /// </summary>
        [ml_DisplayName(4444, "Gemeindekennziffer")]
        [ml_Description(4445, "Gemeindekennzeichen, numerisch, 2-stellig")]
        public string Gkz { get; set; }

        /// <summary>
        /// Anredeneinstellungen
        /// </summary>
        [ml_Description(4446, "Zuordnung der Anrede zu den Anredeschlüsseln")]
        public IO.AnredeCollection Anreden
        {
            get { return anredeCollection; }
            set { anredeCollection = value; }
        }
        /// <summary>
        /// Legt fest ob eine automatische Bestimmung der Abgabe Art aus der Auftragsart erfolgt oder ob der Anwender diese
        /// selbst beim Vergeben des Buchungszeichens wählen kann
        /// </summary>
        [ml_DisplayName(4447, "Abgabeart wählen")]
        [TypeConverter(typeof(JaNeinConverter))]
        [ml_Description(4448, "Wenn aktiviert, wird beim Vergeben eines Buchungszeichens die Abgabeart nicht automatisch aus der Auftragsart bestimmt, sondern es kann manuell gewählt werden.")]
        [DefaultValue(false)]
        public bool AbgabeartWählen
        {
            get;
            set;
        }
        /// <summary>
        /// default of the enum type is its member with value zero, so a Format never set explicitly
        /// counts as the default and is not stored as changed.
        /// </summary>
        [DefaultValue(default(Contracts.SFibu.IO.AKDFFormate))]
        [ml_DisplayName(4449, "Buchungszeichenformat")]
        [ml_Description(4450, "Gibt an, welches Format die automatisch generierten Buchungszeichen besitzen sollen.\nF:\tAbgabeartnummer\nV:\tFortlaufendes Buchungszeichen\nP:\tPrüfziffer")]
        [TypeConverter(typeof(GenericEnumConverter))]
        public Contracts.SFibu.IO.AKDFFormate Format
        {
            get { return format; }
            set { format = value; }
        }

        /// <summary>
        /// Hidden from property grids. The iterator runs lazily, so it reads whatever collection
        /// Anreden holds when enumeration starts, not when the property is read.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<IAnrede> AnredenDef
        {
            get
            {
                foreach (IAnrede anrede in Anreden)
                    yield return anrede;
            }
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Konverter ist unklare Versionen des GEODat von AKDF auf aktuelle Version
        /// </summary>
        /// <returns></returns>
        public static AKDFEinstellungen Converter()
        {
            AKDFEinstellungen einstellungen = new AKDFEinstellungen
                                                  {
                                                      Gkz = Parameter.ReadInstallation("GKZ", false)
                                                  };


            // Reads at most 101 parameters (ANREDE0 to ANREDE100) and stops at the first empty
            // value, so a gap ends the import even if higher numbers exist.
            for (int z = 0; z <= 100; z++)
            {
                string wert = Parameter.ReadInstallation("ANREDE" + z.ToString(), false);
                if (wert.Length == 0)
                    break;
                // Example: "Frau Dr. 3" splits into "Frau", "Dr.", "3", giving key 3 and text
                // "Frau Dr.". A value with a single token such as "Herr" is skipped rather than
                // ending the loop.
                string[] wertaufteilung = wert.Split(' ');

                if (wertaufteilung.Length == 0) continue;
                if (wertaufteilung.Length <= 1) continue;
                int index1 = wertaufteilung.Length - 1;
                // A value whose last token is not an integer is skipped.
                int schlüssel;
                if (!int.TryParse(wertaufteilung[index1], out schlüssel)) continue;

                string anrede = "";
                // Rejoins every token except the last with single spaces; consecutive spaces in
                // the value give empty tokens, so "Herr  1" yields the text "Herr " with a
                // trailing space.
                for (int l = 0; l < index1; l++)
                {
                    if (l != 0) anrede += " ";
                    anrede += wertaufteilung[l];
                }
                SFibu.Anrede anr = new SFibu.Anrede(schlüssel, anrede);
                einstellungen.anredeCollection.Add(anr);
            }
            return einstellungen;
        }
#endregion
    }
}
