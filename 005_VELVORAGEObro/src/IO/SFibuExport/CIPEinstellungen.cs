/*
 * Holds the settings of the CIP export route and builds them from installation parameters. The
 * static Converter reads the KZ_EA, GKZ and ADRESS_NR_BASIS keys into the fields and parses the
 * keys ANREDE0 to ANREDE9 into entries of the salutation collection. The properties then expose
 * these fields to the property grid, where the ml_ attributes supply captions and descriptions.
 * AnredenDef hands out the same collection through the IAnrede interface.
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
    /// <summary>
    /// Die Konfiguration für den CIP Übergabeweg.
    /// </summary>
    public class CIPEinstellungen : BaseEinstellungen, ICIPEinstellungen
    {
        #region Felder

        private string kzEa;
        private string gkz;
        /// <summary>
        /// Stays -1 when an instance is created directly instead of through Converter.
        /// </summary>
        private long adressNummerBasis = -1;
        private AnredeCollection anredeCollection = new AnredeCollection();

        #endregion

        /// <summary>
        /// Erstellt die Einstellungen zu diesem Datenübermittlungsweg aus den Settings der Einstellungen.
        /// </summary>
        /// <returns></returns>
        public static CIPEinstellungen Converter()
        {
            var settings = new CIPEinstellungen();

            settings.kzEa = Parameter.ReadInstallation("KZ_EA", false);

            settings.gkz = Parameter.ReadInstallation("GKZ", false);

            settings.adressNummerBasis = Parameter.ReadLongInstallation("ADRESS_NR_BASIS", false);

            //ANREDE!

            for (var j = 0; j <= 9; ++j)
            {
                // Each ANREDE value holds words separated by single spaces, and its last word is
                // the numeric salutation key. All ten keys are read, and an empty one simply fails
                // the length check below.
                var s = Parameter.ReadInstallation("ANREDE" + j, false).Split(' ');
                // Only entries with at least two words pass. An empty value splits into one empty
                // element and is skipped.
                if (s.Length > 0 && s.Length > 1)
                {
                    var i = s.Length - 1;
                    // An entry whose last word is not an integer is skipped.
                    int convert;
                    if (!int.TryParse(s[i], out convert))
                        continue;

                    // The words before the key are rejoined with single spaces. For example, "Sehr
                    // geehrte Frau 2" yields key 2 and the text "Sehr geehrte Frau". Doubled
                    // spaces leave empty words, which add an extra space to the text.
                    var z = "";
                    for (var k = 0; k < i; ++k)
                    {
                        if (k != 0)
                            z += " ";
                        z += s[k].ToString();
                    }
                    settings.anredeCollection.Add(new Anrede(convert, z));
                }
            }

            return settings;
        }

        #region Propertys

        /// <inheritdoc />
        [ml_DisplayName(4553, "KZ EA")]
        [ml_Description(4554, "numerisch, 1-stellig, Standard: 1")]
        public string KzEa
        {
            get { return kzEa; }
            set { kzEa = value; }
        }

        /// <inheritdoc />
        [ml_DisplayName(4444, "Gemeindekennziffer")]
        [ml_Description(4445, "Gemeindekennzeichen, numerisch, 2-stellig")]
        public string Gkz
        {
            get { return gkz; }
            set { gkz = value; }
        }

        /// <inheritdoc />
        [ml_DisplayName(4555, "Adressnummernbasis")]
        [ml_Description(4556, "Nummernbasis der Adressnummern, numerisch;maximal 10-stellig")]
        public long AdressNummerBasis
        {
            get { return adressNummerBasis; }
            set { adressNummerBasis = value; }
        }

        /// <inheritdoc />
        [ml_Description(4446, "Zuordnung der Anrede zu den Anredeschlüsseln")]
        public AnredeCollection Anreden
        {
            get { return anredeCollection; }
            set { anredeCollection = value; }
        }

        /// <inheritdoc/>
        [ml_DisplayName(4557, "Storno-Rechnungsnr. positiv")]
        [ml_Description(4558, "legt fest, dass bei Stornierungen die Rechnungsnummer positiv übergeben werden soll")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool StornoRechnungsnrPositiv
        {
            // Converter does not read this flag, so it is false unless it is set afterwards.
            get;
            set;
        }

        #endregion

        #region IAnredenProvider Members

        /// <inheritdoc />
        [Browsable(false)]
        public IEnumerable<IAnrede> AnredenDef
        {
            get
            {
                // The iterator runs lazily, so it yields whatever collection Anreden holds when
                // enumeration starts.
                foreach (IAnrede a in Anreden)
                    yield return a;
            }
        }

        #endregion
    }
}
