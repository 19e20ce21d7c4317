/*
 * Declares the data access contract for e-invoices: address lookups by integer address id, loading
 * by seller, buyer and order ids, adding and updating process entries, and nullable lookups of
 * deadlines and document ids per invoice.
 */
using System;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data.ERechnung;

namespace VELVORA.GEObüro.DAL.ERechnung
{
    public interface IXRechnungDataRepository
    {
        XRechnungData XRechnungData { get; }

        /// <summary>
        /// The postbox choice arrives as a delegate, not a bool, so an implementation decides
        /// whether to invoke it.
        /// </summary>
        XRechnungAdresse GetXRechnungAdresse(int adressId, Func<bool> tryUsePostfach);

        bool HasAdresseXRechnungAusgabe(int adressId);

        void LoadFor(int sellerAdressId, int buyerAdressId, int auftragId, Func<bool> tryUsePostfach);

        void AddERechnungVorgang(int rechnungsId, int dokumentId, string bemerkung, Vorgangsart vorgangsart);

        void UpdateXRechnungVorgang(int vorgangDokumentId, string bemerkung);

        string GetKennungVerkäufer(IXRechnungAdresse buyerInfo, int firmenAdresse);

        int GetVorgangFor(int rechnungsId);

        bool ExistsRechnungsfrist();

        DateTime? GetRechnungsFristFor(int rechnungsId);

        int? GetERechnungDokumentFor(int rechnungsId, Vorgangsart vorgangsart);
    }
}
