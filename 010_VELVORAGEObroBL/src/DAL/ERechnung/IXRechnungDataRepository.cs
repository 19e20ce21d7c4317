/*
 * Declares a repository contract. One property exposes an XRechnungData object, and the methods
 * take address, invoice, document and order ids and return ids, nullable dates, flags or address
 * objects.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data.ERechnung;
using System;

namespace VELVORA.GEObüro.DAL.ERechnung
{
    public interface IXRechnungDataRepository
    {
        XRechnungData XRechnungData { get; }
        /// <summary>
        /// tryUsePostfach is a Func&lt;bool&gt;, not a bool, so an implementation decides when, or
        /// whether, to evaluate it.
        /// </summary>
        void LoadFor(int sellerAdressId, int buyerAdressId, int auftragId, Func<bool> tryUsePostfach);
        string GetKennungVerkäufer(IXRechnungAdresse buyerInfo, int firmenAdresse);
        XRechnungAdresse GetXRechnungAdresse(int adressId, Func<bool> tryUsePostfach);
        int GetVorgangFor(int rechnungsId);
        void AddERechnungVorgang(int rechnungsId, int dokumentId, string bemerkung, Vorgangsart vorgangsart);
        void UpdateXRechnungVorgang(int vorgangDokumentId, string bemerkung);
        /// <summary>
        /// The nullable result lets callers tell a missing document from a found id for that
        /// invoice and Vorgangsart.
        /// </summary>
        int? GetERechnungDokumentFor(int rechnungsId, Vorgangsart vorgangsart);
        bool HasAdresseXRechnungAusgabe(int adressId);
        bool ExistsRechnungsfrist();
        DateTime? GetRechnungsFristFor(int rechnungsId);
    }
}
