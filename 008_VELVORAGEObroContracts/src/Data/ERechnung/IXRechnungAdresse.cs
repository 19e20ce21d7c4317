namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// Seller or buyer of an XRechnung, read from one address.
    /// </summary>
    public interface IXRechnungAdresse
    {
        string Firma { get; }
        string Vorname { get; }
        string Nachname { get; }
        string Adressat { get; }
        string StrasseUndHausnummerOderPostfach { get; }
        string Adresszusatz { get; }
        string PLZ { get; }
        string Ort { get; }
        string Kundennummer { get; }
        string PhoneNumber { get; }
        string Mail { get; }

        string GlobaleNummer { get; set; }
        string KennungVerkäufer { get; set; }
        string LeitwegId { get; }
        string Geschäftsprozesstyp { get; }
        string Geschäftsführer { get; }
        string Handelsregister { get; }
        string UstIdNr { get; }
        string Steuernummer { get; }

        /// <summary>The stored <see cref="AusgabeFormat"/>, null when none is set.</summary>
        int? XRechnungAusgabeFormat { get; }
        int? Zahlungsart { get; }
        Zahlungsart? ZahlungsartEnum { get; }
        string ZahlungsartText { get; }
        string Zahlungsbedingungen { get; }
        double? SkontoProzent { get; }
        int? SkontoTage { get; }

        string KontoNr { get; }
        string BIC { get; }
        string Kontoinhaber { get; }

        /// <summary>The label of a field, for messages that name what is missing.</summary>
        string GetFieldText(string fieldName);
    }
}
