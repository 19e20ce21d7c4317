/*
 * Gathers everything one XRechnung is built from. BuyerInfo and AuftragInfo are read-only, while
 * SellerInfo can be replaced. Beside them is a flat set of settable invoice fields. Many of these
 * repeat an order field (Bestellnummer, Bemerkung, the Lieferinfo block, Vergabenummer,
 * Vertragsnummer, Geschäftsnummer, Auftragsnummer), so the invoice can carry its own values next
 * to the order's.
 */
using System;
using System.Collections.Generic;
using s2industries.ZUGFeRD;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;

namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// Everything one XRechnung is built from: seller, buyer and order, and the invoice's own fields.
    /// </summary>
    public interface IXRechnungData
    {
        IXRechnungAdresse BuyerInfo { get; }
        IXRechnungAdresse SellerInfo { get; set; }
        IXRechnungAuftrag AuftragInfo { get; }

        int RechnungsId { get; set; }
        int AuftragsId { get; set; }
        RechnungsArten Rechnungsart { get; set; }
        string Rechnungsnummer { get; set; }
        DateTime Rechnungsdatum { get; set; }
        /// <summary>
        /// LeistungsDatum and the billing period bounds are nullable, while Rechnungsdatum, a plain
        /// DateTime, always holds a value.
        /// </summary>
        DateTime? LeistungsDatum { get; set; }
        string Bestellnummer { get; set; }
        string Bemerkung { get; set; }
        XRechnungBemerkungsart Bemerkungsart { get; set; }
        string Zahlungsbedingungen { get; set; }
        string Verwendungszweck { get; set; }
        DateTime? AbrechnungszeitraumVon { get; set; }
        DateTime? AbrechnungszeitraumBis { get; set; }

        string LieferinfoName { get; set; }
        GlobalIDSchemeIdentifiers? LieferinfoKennungOrt { get; set; }
        string LieferinfoKennungOrtID { get; set; }
        string LieferinfoStraßeHausnummer { get; set; }
        /// <summary>
        /// Spelt Adresszusatz here but AdressZusatz in IXRechnungAuftrag, so code copying one into
        /// the other has to pair the names by hand.
        /// </summary>
        string LieferinfoAdresszusatz1 { get; set; }
        string LieferinfoAdresszusatz2 { get; set; }
        string LieferinfoPlz { get; set; }
        string LieferinfoOrt { get; set; }
        CountryCodes? LieferinfoLand { get; set; }

        string Vergabenummer { get; set; }
        string Vertragsnummer { get; set; }
        string Geschäftsnummer { get; set; }
        string Auftragsnummer { get; set; }
        /// <summary>
        /// Each element names an earlier invoice by number and date, with its net and VAT amount.
        /// </summary>
        IEnumerable<IReferencedRechnung> ReferencedRechnungen { get; set; }
    }
}
