/*
 * Contract for one booking line that export code reads: Konto and Gegenkonto, amounts, dates,
 * texts and flags, plus Copy, Swap and a BuSchlüssel check.
 */
using System;

namespace VELVORA.GEObüro.Contracts.Buchungen
{
	public interface IBuchung
	{
        bool BuSchlüsselAusgebenAktiv();
        /// <summary>
        /// Copy returns an IBuchung rather than a concrete type, so callers stay on this contract.
        /// </summary>
        IBuchung Copy();
        void Swap();

        string Belegnr { get; set; }
		decimal Betrag { get; set; }
		decimal Brutto { get; set; }
		bool Buchen { get; }
		BuchungsArt Buchungsart { get;  set; }
		string Buchungszeichen { get; }
		bool BuSchlüsselAusgeben { get; set; }
		bool BuSchlüsselAusgebenGegenKonto { get; set; }
		bool NichtAnDatevÜbergeben { get; set; }
		DateTime Datum { get; set; }
		int? Eingangsrechnung { get; }
		int Gegenkonto { get; set; }
		bool IsGBBuchung { get; }
		bool IsStorno { get; }
		int Konto { get;  set; }
		int? Kostenstelle { get; }
		DateTime? Leistungsdatum { get; }
		bool LeistungsdatumAusgeben { get; }
		string Name1 { get; }
		int RechnungsId { get; }
		string Rechnungsnr { get; }
		long? StornierteRechnungsNummer { get; }
		string Text { get; set; }
		float UstSatz { get; set; }
        /// <summary>
        /// IsSwapped has no setter, so code holding only IBuchung cannot set it directly.
        /// </summary>
        bool IsSwapped { get; }
    }
}
