/*
 * Settings for one export format. A long block of read-write strings, flags, ints and enum choices
 * is followed, from Stammdaten onward, by members that are all get-only except ProtokollErweitert.
 * Callers therefore cannot change those later values through this interface. Several properties
 * are typed by the small enums in this namespace, so an unset value falls back to each enum's 0
 * member.
 */
using static System.Double ;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
	public interface IINFOMADOPPIKEinstellungen
	{
		string Umsatzsteuergesetz2B { get ; set ; }

		bool Feld27Ausgeben { get ; set ; }

		AnredeCodes Anreden { get ; set ; }

		/// <summary>
		/// ExterneKontonummer is typed as ExterneBelegnummerAusgabe, so its values are Standard (0,
		/// the default) and ExterneBelegnummer (1), despite the property's name.
		/// </summary>
		ExterneBelegnummerAusgabe ExterneKontonummer { get ; set ; }

		string RechnungsVorgangsartKurzname { get ; set ; }

		string BuchungsdatumVorgangsartKurzname { get ; set ; }

		/// <summary>
		/// Defaults to Standard (0); value 1 selects the pattern given in that enum's Description.
		/// </summary>
		ExterneBelegnummerFormate ExterneBelegnummerFormat { get ; set ; }

		int StornoNr { get ; set ; }

		string Mahnart { get ; set ; }

		bool AdressAusgabe { get ; set ; }

		bool KundenNrAusgabe { get ; set ; }

		/// <summary>
		/// Defaults to Standard (0), described as the ANSI code page; UTF8_Ohne_BOM is 1 and CP437
		/// is 2.
		/// </summary>
		FileEncoding FileEncoding { get ; set ; }

		string AbgabenArt { get ; set ; }

		int AdressFortschreibung { get ; set ; }

		string ZusAlsAdresse { get ; set ; }

		string NurAdressfortschreibung { get ; set ; }

		string NummernPräfix { get ; set ; }

		string BuchungszeichenPräfix { get ; set ; }

		bool BuchzeichenNeuVergeben { get ; set ; }

		string Kostenstelle { get ; set ; }

		string Kostenträgernummer { get ; set ; }

		bool Zeitstempel { get ; set ; }

		string GemeindeNr { get ; set ; }

		bool AdressnummerAusgeben { get ; set ; }

		int Veranlagungsjahr { get ; set ; }

		string Zahlungsformcode { get ; set ; }

		bool KassenzeichenAusgeben { get ; set ; }

		string Sachkonto { get ; set ; }

		string DateiNr { get ; set ; }

		string DateiNamePräfix { get ; set ; }

		bool EinfachesBuchungszeichen { get ; set ; }

		bool KontonamenAuswerten { get ; set ; }

		bool KontrolllisteErzeugen { get ; set ; }

		string GeschäftsBuchungsgruppe { get ; set ; }

		bool KontonummerExtern { get ; set ; }

		bool AusgleichBelegnrUnterdrücken { get ; set ; }

		IInfomaEinstellungStammdaten Stammdaten { get ; }

		bool ProtokollErweitert { get ; set ; }

		bool OhneMwst { get ; }

		bool OhneMwstBerechnungsart { get ; }

		string Beschreibung { get ; }

		/// <summary>
		/// AbgabeartAusgabe has Nein at 0, Bezeichnung at 1 and Nummer at 2, so an unset value
		/// means Nein.
		/// </summary>
		AbgabeartAusgabe AbgabeartAusgeben { get ; }

		bool ForderungsartAusgeben { get ; }

		bool GeschäftsBuchungsgruppeNurMitUst { get ; }

		bool UstSatzOhneAusgeben { get ; }

		bool KontaktVornameZuerst { get ; }

		bool KontaktAlsName2 { get ; }

		bool NameInName2Fortsetzen { get ; }

		bool StrasseInklHausNummer { get ; }

		bool KeinenWährungsCodeAusgeben { get ; }

		bool Feld26Ausgeben { get ; }
	}
}
