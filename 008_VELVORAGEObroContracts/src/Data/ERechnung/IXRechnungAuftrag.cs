/*
 * Describes the XRechnung fields of one order. All are read-only except Projektnummer and
 * Projektname, which can also be set. The Lieferinfo block gives the delivery place: name,
 * address, country and a place ID with its scheme from the ZUGFeRD library.
 */
using s2industries.ZUGFeRD;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;

namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// The XRechnung fields of an order.
    /// </summary>
    public interface IXRechnungAuftrag
    {
        string Vergabenummer { get; }
        string Bestellnummer { get; }
        string Bemerkung { get; }
        /// <summary>
        /// Typed remark kind from the Abrechnungsmodule enums; as an enum it always holds a value,
        /// unlike the string Bemerkung.
        /// </summary>
        XRechnungBemerkungsart BemerkungsartEnum { get; }
        string Vertragsnummer { get; }
        string Auftragsnummer { get; }
        string Projektnummer { get; set; }
        string Projektname { get; set; }
        string Geschäftsnummer { get; }

        string LieferinfoName { get; }
        string LieferinfoKennungOrtID { get; }
        /// <summary>
        /// The scheme that LieferinfoKennungOrtID belongs to; the type allows null.
        /// </summary>
        GlobalIDSchemeIdentifiers? LieferinfoKennungOrt { get; }
        string LieferinfoStraßeHausnummer { get; }
        string LieferinfoAdressZusatz1 { get; }
        string LieferinfoAdressZusatz2 { get; }
        string LieferinfoPlz { get; }
        string LieferinfoOrt { get; }
        CountryCodes? LieferinfoLand { get; }

        string GetFieldText(string fieldName);
    }
}
