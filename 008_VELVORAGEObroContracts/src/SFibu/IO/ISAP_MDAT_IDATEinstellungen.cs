/*
 * Mostly read-write settings, including four Dateiname_ properties for IDAT, MDAT, KOAS and SABU.
 * Dateiname_SABU, the other Sabu_ members, AuftragKostenstelleAusgabe and several flags near the
 * end are get-only. Two methods return string sequences alongside the single-string properties
 * AbgabeartHoheitlicherBereich and KontoHoheitlicherBereich.
 */
using System ;
using System.Collections.Generic ;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
	public interface ISAP_MDAT_IDATEinstellungen
	{
		bool SachkontoAusZusAuftragsdaten { get ; set ; }

		/// <summary>
		/// Each entry pairs an int Umsatzsteuer with a string Steuerkennzeichen and an Örf flag, as
		/// IUstSatzSteuerkennzeichen declares.
		/// </summary>
		IEnumerable<IUstSatzSteuerkennzeichen> UstSatzTabelleDef { get ; }

		bool StornierungsRechnungsnummerInVvRefAusgeben { get ; set ; }

		bool StornierungInVvRefAusgeben { get ; set ; }

		string MandantIDAT { get ; set ; }

		bool HostVerarbeitungAusgeben { get ; set ; }

		bool VeranlagungsjahrAusgeben { get ; set ; }

		bool KameraleFinanzpositionAusgeben { get ; set ; }

		bool BuchungsschlüsselNeuBeiKundenNr { get ; set ; }

		string MerkmalEA { get ; set ; }

		string Berechtigungsgruppe { get ; set ; }

		string Datenherkunft { get ; set ; }

		FileEncoding FileEncoding { get ; set ; }

		bool FortlaufendesBuchungszeichen { get ; set ; }

		bool AbgabeartWählen { get ; set ; }

		string Dateiname_IDAT { get ; set ; }

		string Dateiname_MDAT { get ; set ; }

		string Dateiname_KOAS { get ; set ; }

		string Dateiname_SABU { get ; }

		/// <summary>
		/// Defaults to SARechnung (0); each value's Description states which of SA and SE goes with
		/// Rechnung and which with Stornierung.
		/// </summary>
		SABUMerkmalSI Sabu_Merkmal_SI { get ; }

		string Sabu_Sachkonto { get ; }

		string Sabu_AuftragsSachkontoForWriting { get ; }

		bool Sabu_Auftragsnummer_ausgeben { get ; }

		DateTime ErsteDatenAbgabe { get ; set ; }

		string Systembezeichnung { get ; set ; }

		string Mandant { get ; set ; }

		string Positionstext { get ; set ; }

		string Ortskennziffer { get ; set ; }

		string Buchungskreis { get ; set ; }

		string AdressNummernBasis { get ; set ; }

		string Rechnumvorsatz { get ; set ; }

		bool UmsatzsteuerBGAAktiv { get ; set ; }

		string Auftragsnr { get ; set ; }

		string FinanzpositionUstfrei { get ; set ; }

		bool DisableKVREF { get ; set ; }

		/// <summary>
		/// Typed as KontonamenAusgabe1 rather than ISAPEinstellungen' KontonamenAusgabe, and the
		/// numbers differ: als_Auftrag is 1 here but 2 there, so values cannot be converted between
		/// them by number.
		/// </summary>
		KontonamenAusgabe1 KontonamenAusgeben { get ; set ; }

		bool Kostenstelle_statt_Auftrag { get ; set ; }

		/// <summary>
		/// Get-only; defaults to MitFührendenNullen, which is value 0 of RangeFormat.
		/// </summary>
		RangeFormat AuftragKostenstelleAusgabe { get ; }

		string BelegartStorno { get ; set ; }

		string BelegartRechnung { get ; set ; }

		bool PrüfeHoheitlichenKontenbereich { get ; set ; }

		string AbgabeartHoheitlicherBereich { get ; set ; }

		IEnumerable<string> GetAbgabeartenHoheitlicherBereich();

		bool AnsprechpartnerÜbergeben { get ; set ; }

		bool UstUndUstSchluesselAnzeigen { get ; set ; }

		bool Anrede { get ; set ; }

		bool Titel { get ; set ; }

		bool Namenzeile34 { get ; set ; }

		bool KontrolllisteCsvErzeugen { get ;  set ; }

		bool KontrolllisteHtmlErzeugen { get ; set ; }

		bool Eheleuteautomatik { get; set; }

		bool SteuerzeichenAusgabe { get ; set ; }

		DateTime? Beginn_Haushaltsjahr { get ; set ; }

		bool StornoUstFreiBetragMitNullenFüllen { get ; set ; }

		string KontoHoheitlicherBereich { get ; set ; }

		bool ErweiterteAdressübertagungFelder { get ; set ; }

		IEnumerable<string> GetKontenHoheitlicherBereich() ;

		bool SplitKontrollListe { get ; }

		bool LfdNummerAusgeben { get ; }

		bool AdressenKontenFindungsMerkmal { get ; }

		bool AnredeHerrToHerrn { get ; }

		/// <summary>
		/// Nullable int, so null is distinct from a fixed value of 0.
		/// </summary>
		int? FesterBuchungsSchlüssel { get ; set ; }

		/// <summary>
		/// Defaults to nicht_ausgeben (0); KOAS is 1 and SABU is 2, matching Dateiname_KOAS and
		/// Dateiname_SABU by name.
		/// </summary>
		AusgabeFormatInterneRechnungen AusgabeformatFürInterneRechnungen { get ; set ; }

		bool Sabu_inklusive_Buchzeichen { get ; }
	}
}
