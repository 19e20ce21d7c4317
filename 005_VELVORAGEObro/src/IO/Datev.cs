/*
 * Holds export settings that are edited through a property grid. The string and DV01 values are
 * read from installation parameters on first get and then cached in the backing fields. Setters
 * store the value only in the field after validation: checkDigit and checkLänge throw an
 * ArgumentException with a localized message, and the field keeps its old value. The remaining
 * options are plain auto-properties, and their attributes only steer how the grid displays them.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

using VELVORA.GEObüro.ML;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.IO
{
    /// <summary>
	/// Stellt die benötigten Datev-Werte bereit
	/// </summary>
	public class Datev : IDatev
	{
		/// <summary>
		/// A null field means "not loaded yet"; if ReadInstallation itself returns null, the getter
		/// reads the parameter again on every access.
		/// </summary>
		private string _dtrnr;
		private string _beraternr;
		private string _beratername;
		private string _mandantnr;
		private string _abrnr;
		private string _dfvKennzeichen;
		private string _passwort;
		/// <summary>
		/// Typed object so that null can mark "not loaded" for a bool value.
		/// </summary>
		private object _dv01;

		/// <summary>
		/// Lengths up to and including the limit pass; a null value throws on val.Length before any
		/// assignment happens.
		/// </summary>
		private void checkLänge(string val, int länge)
		{
			if (val.Length > länge)
			{
                throw new ArgumentException(String.Format(ml.ml_string(1807, "Maximale Feldlänge ({0}) überschritten. Überprüfen Sie die Eingabe!"), länge));
            }
		}

		/// <summary>
		/// char.IsDigit also accepts non-ASCII Unicode decimal digits, and an empty string passes.
		/// </summary>
		private void checkDigit(string val)
		{
			string s = val;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (!char.IsDigit(ch))
                {
                    throw new ArgumentException(ml.ml_string(1859, "Es dürfen nur Zahlen eingegeben werden!"));
                }
			}
		}
        
		/// <summary>
		/// DefaultValue only guides the designer; the auto-property itself starts at 0.
		/// </summary>
		[DefaultValue(-1)]
		[Browsable(false)]
		public int FirmaID { get; set; }

		[ml_Description(4585, "Datenträger-Nummer, die beim DATEV-Export verwendet wird. (3-stellig)")]
        [ml_DisplayName(4586, "Datenträger-Nummer")]
        [Browsable(false)]
        public string DatevDatenträgerNummer
		{
			get
			{
				if (_dtrnr == null)
				{
					_dtrnr = Parameter.ReadInstallation("DATEV-DTRNR");
				}
				return _dtrnr;
			}
			set
			{
				// The digit check runs first, so "12a45" reports the digit error even though it is
				// also too long for 3 places.
				checkDigit(value);
				checkLänge(value, 3);
				_dtrnr = value;
			}
		}

		[ml_Description(4587, "Beraternummer, die beim DATEV-Export verwendet wird. (7-stellig)")]
        [ml_DisplayName(4588, "Beraternummer")]
        public string DatevBeraterNummer
		{
			get
			{
				if (_beraternr == null)
				{
					_beraternr = Parameter.ReadInstallation("BERATERNR");
				}
				return _beraternr;
			}
			set
			{
				checkDigit(value);
				// At most 7 digits: "12345" is accepted, "12345678" is rejected.
				checkLänge(value, 7);
				_beraternr = value;
			}
		}

		[DefaultValue(false)]
        [Description("Wenn 'Ja', dann wird im Rechnungsbuch das Originalrechnungsdatum einer Stornierung im DATEV-Export unter Belegfeld2 ausgegeben.\n" +
                     "Wenn 'Nein' wird Belegfeld2 bei Stornierungen nicht verändert.")]
        [DisplayName("Originalrechnungsnummer Storno ausgeben")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool DatevOriginalrechnungsnummerStorno { get; set; }

        [DefaultValue(false)]
        [Description("Wenn 'Ja', dann wird in der Buchungsübersicht die Stornierungsnummer einer Rechnung im DATEV-Export unter Belegfeld2 ausgegeben.\n" +
                     "Wenn 'Nein' wird Belegfeld2 bei stornierten Rechnungen nicht verändert.")]
		[DisplayName("Stornierungsnummer in Belegfeld2 ausgeben")]
		[TypeConverter(typeof(JaNeinConverter))]
		public bool DatevStornierungsnummerInBelegfeld2Ausgeben { get; set; }

		[ml_Description(4589, "Beratername, der beim DATEV-Export verwendet wird. (9-stellig)")]
        [ml_DisplayName(4590, "Beratername")]
        [Browsable(false)]
        public string DatevBeratername
		{
			get
			{
				if (_beratername == null)
				{
					_beratername = Parameter.ReadInstallation("BERATERNAME");
				}
				return _beratername;
			}
			set
			{
				// Only the length is checked, so letters are allowed.
				checkLänge(value, 9);
				_beratername = value;
			}
		}

		[ml_Description(4591, "Mandantennummer, die beim DATEV-Export verwendet wird. (5-stellig)")]
        [ml_DisplayName(4592, "Mandantennummer")]
        public string DatevMandantenNummer
		{
		    get
		    {
				if (_mandantnr == null)
				{
					_mandantnr = Parameter.ReadInstallation("MANDANTNR");
				}
				return _mandantnr;
			}
			set
			{
				checkDigit(value);
				checkLänge(value, 5);
				_mandantnr = value;
			}
		}

		[Description("Gibt an, ob für Eingangsrechungen bei in Feld 12 die Rechnungsnummer ausgegeben werden soll. Wenn keine Rechnungsnummer vorhanden ist wird an dieser Stelle der Text ausgegeben. Bei \"Nein\" wird der Standard ausgegeben.")]
		[DisplayName("In Feld 12 Rechnungsnummer/Text ausgeben")]
		[TypeConverter(typeof(JaNeinConverter))]
		public bool Feld12PrintRechnungsnummerText { get; set; }

		[ml_Description(4593, "Abrechnungs-Nummer mit Jahresangabe, die beim DATEV-Export verwendet wird. (Nummer 4-stellig + Jahr 2-stellig)")]
        [ml_DisplayName(4594, "Abrechnungsnummer")]
        [Browsable(false)]
        public string DatevAbrechnungsnummer
		{
			get
			{
				if (_abrnr == null)
				{
					_abrnr = Parameter.ReadInstallation("ABRNR");
				}
				return _abrnr;
			}
			set
			{
				checkDigit(value);
				// The limit of 6 is a 4-digit number plus a 2-digit year, for example "001224".
				checkLänge(value, 6);
				_abrnr = value;
			}
		}

		[ml_Description(4595, "DFV-Kennzeichen, das beim DATEV-Export verwendet wird. (2-stellig)")]
        [ml_DisplayName(4596, "DFV-Kennzeichen")]
        [Browsable(false)]
        public string DatevDfvKennzeichen
		{
			get
			{
				if (_dfvKennzeichen == null)
				{
					_dfvKennzeichen = Parameter.ReadInstallation("DFVKZ");
				}
				return _dfvKennzeichen;
			}
			set
			{
				checkLänge(value, 2);
				_dfvKennzeichen = value;
			}
		}

		[ml_Description(4597, "Passwort, das beim DATEV-Export verwendet wird. (4-stellig)")]
        [ml_DisplayName(1534, "Passwort")]
        [Browsable(false)]
        public string DatevPasswort
		{
			get
			{
				if (_passwort == null)
				{
					_passwort = Parameter.ReadInstallation("PASSWD");
				}
				return _passwort;
			}
			set
			{
				// Only the length is checked; no digit check is made here.
				checkLänge(value, 4);
				_passwort = value;
			}
		}

		[ml_Description(4598, "Angabe, ob die Datei 'DV01' erzeugt werden soll.")]
        [ml_DisplayName(4599, "Datei 'DV01' erzeugen")]
        [TypeConverter(typeof(JaNeinConverter))]
        [Browsable(false)]
        public bool DatevDv01
		{
			get
			{
				if (_dv01 == null)
				{
					// If the parameter is not found, false is the fallback.
					_dv01 = Parameter.ReadBoolInstallation("DV01", false);
				}
				return (bool)_dv01;
			}
			set
			{
				// After a set, the getter returns this cached value and no longer reads the
				// parameter.
				_dv01 = value;
			}
		}

		[DisplayName("Sachkontennummernlänge")]
        [Description("Das Feld definiert den Wert der Sachkontolänge für den DatevHeader Feld 14.\r\n" +
                     "Wenn leer, wird die Sachkontolänge automatisch ermittelt.")]
        [DefaultValue(null)]
        public int? SachkontennummernLänge { get; set; }

        [DisplayName("Kontonummernlänge")]
        [Description("Wenn hier eine Länge eingetragen wird, werden die Kontonummern so verlängert, dass entsprechend viele Nullen vor die Kontonummer geschrieben werden.")]
        [DefaultValue(null)]
        public int? Kontonummernlänge { get; set; }

        [DefaultValue(true)]
        [Description("Gibt an, ob das Leistungsdatum beim DATEV-Export ausgegeben wird.")]
        [DisplayName("Leistungsdatum ausgeben")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool DatevLeistungsdatumAusgeben { get; set; } = true;
    }
}
