/*
 * Holds the header values for one invoice in a plain object: seller, buyer and order context,
 * invoice numbers and dates, remarks, billing period, delivery details and referenced invoices.
 * The constructor sets the three party and order objects, and all other properties are filled
 * afterwards by assignment.
 */
using System;
using System.Collections.Generic;
using s2industries.ZUGFeRD;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;

#nullable enable

namespace VELVORA.GEObüro.Data.ERechnung
{
    /// <summary>
    /// Enthält alle Informationen, die für die Erstellung einer XRechnung benötigt werden
    /// </summary>
    public class XRechnungData : IXRechnungData
    {
        public DateTime? RechnungFristDatum { get; set; }

        /// <summary>
        /// BuyerInfo and AuftragInfo can only be set in the constructor, whereas SellerInfo stays
        /// settable and nullable, so it can be replaced or cleared later.
        /// </summary>
        public IXRechnungAdresse BuyerInfo { get; }
        public IXRechnungAdresse? SellerInfo { get; set; }
        public IXRechnungAuftrag AuftragInfo { get; }

        public int RechnungsId { get; set; }
        public int AuftragsId { get; set; }

        /// <summary>
        /// The null-forgiving initializer only silences the nullable warning; Rechnungsnummer,
        /// Bemerkung and Verwendungszweck hold null until a caller assigns them.
        /// </summary>
        public string Rechnungsnummer { get; set; } = null!;
        public DateTime Rechnungsdatum { get; set; }
        public string? Bestellnummer { get; set; }
        public string Bemerkung { get; set; } = null!;
        /// <summary>
        /// Defaults to Unbekannt, the same fallback that XRechnungAuftrag.BemerkungsartEnum uses
        /// when the remark kind is missing.
        /// </summary>
        public XRechnungBemerkungsart Bemerkungsart { get; set; } = XRechnungBemerkungsart.Unbekannt;
        public string? Zahlungsbedingungen { get; set; }
        public string Verwendungszweck { get; set; } = null!;
        public DateTime? AbrechnungszeitraumVon { get; set; }
        public DateTime? AbrechnungszeitraumBis { get; set; }

        public string? LieferinfoName { get; set; }
        public GlobalIDSchemeIdentifiers? LieferinfoKennungOrt { get; set; }
        public string? LieferinfoKennungOrtID { get; set; }
        public string? LieferinfoStraßeHausnummer { get; set; }
        public string? LieferinfoPlz { get; set; }
        public string? LieferinfoOrt { get; set; }
        public CountryCodes? LieferinfoLand { get; set; }

        public string? LieferinfoAdresszusatz1 { get; set; }
        public string? LieferinfoAdresszusatz2 { get; set; }

        public DateTime? LeistungsDatum { get; set; }

        public string? Vergabenummer { get; set; }
        public string? Vertragsnummer { get; set; }
        public string? Geschäftsnummer { get; set; }
        public string? Auftragsnummer { get; set; }
        public IEnumerable<IReferencedRechnung>? ReferencedRechnungen { get; set; }
        public RechnungsArten Rechnungsart { get; set; }

        /// <summary>
        /// The constructor does not check its arguments, so a null buyer or order object is stored
        /// as given.
        /// </summary>
        public XRechnungData(IXRechnungAdresse sellerInfo, IXRechnungAdresse buyerInfo, IXRechnungAuftrag auftragInfo)
        {
            SellerInfo = sellerInfo;
            BuyerInfo = buyerInfo;
            AuftragInfo = auftragInfo;
        }
    }
}
