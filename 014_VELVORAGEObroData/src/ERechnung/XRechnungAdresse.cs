/*
 * Exposes one address row as the seller or buyer fields of an XRechnung, with names, street or
 * Postfach, tax and register numbers, payment terms and bank details. Only GlobaleNummer and
 * KennungVerkäufer can be written back into the row.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data.ERechnung;

namespace VELVORA.GEObüro.Data.ERechnung
{
    /// <summary>
    /// Seller or buyer of an XRechnung over one row of XRechnungAdresseQuery. Where the address has
    /// a Postfach and tryUsePostfach agrees, the Postfach with its PLZ and Ort stands for the street.
    /// </summary>
    public class XRechnungAdresse : DataRowItem, IXRechnungAdresse
    {
        /// <summary>
        /// The callback is asked on every read of a street, PLZ or Ort field, not once in the
        /// constructor.
        /// </summary>
        private readonly Func<bool> tryUsePostfach;

        public XRechnungAdresse(DataRow row, Func<bool> tryUsePostfach) : base(row)
        {
            this.tryUsePostfach = tryUsePostfach;
        }

        /// <summary>
        /// Example: Postfach "12 34" with tryUsePostfach true gives "Postfach 12 34", with PLZ and
        /// Ort taken from PostfachPlz and PostfachOrt. A blank Postfach keeps the street address,
        /// and the callback is then not called.
        /// </summary>
        private bool UsePostfach => !string.IsNullOrWhiteSpace(GetValue<string>("Postfach")) && tryUsePostfach();

        public string Firma => GetValue<string>();
        public string Vorname => GetValue<string>();
        public string Nachname => GetValue<string>();
        /// <summary>
        /// Firma wins when it is not blank; otherwise the result is "Vorname Nachname", and a
        /// single space when both names are missing.
        /// </summary>
        public string Adressat => string.IsNullOrWhiteSpace(Firma) ? $"{Vorname} {Nachname}" : Firma;
        /// <summary>
        /// Trim drops the separating space when the Hausnr is missing, e.g. "Hauptstr" and null
        /// give "Hauptstr".
        /// </summary>
        public string StrasseUndHausnummerOderPostfach => UsePostfach
            ? "Postfach " + GetValue<string>("Postfach")
            : $"{GetValue<string>("Strasse")} {GetValue<string>("Hausnr")}".Trim();
        public string Adresszusatz => GetValue<string>();
        /// <summary>
        /// PLZ and Ort change source together with the street line, as long as tryUsePostfach
        /// answers the same each time.
        /// </summary>
        public string PLZ => UsePostfach ? GetValue<string>("PostfachPlz") : GetValue<string>();
        public string Ort => UsePostfach ? GetValue<string>("PostfachOrt") : GetValue<string>();
        public string Kundennummer => GetValue<string>();
        public string PhoneNumber => GetValue<string>();
        public string Mail => GetValue<string>();

        public string GlobaleNummer
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string KennungVerkäufer
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string LeitwegId => GetValue<string>();
        public string Geschäftsprozesstyp => GetValue<string>();
        public string Geschäftsführer => GetValue<string>();
        public string Handelsregister => GetValue<string>();
        public string UstIdNr => GetValue<string>();
        public string Steuernummer => GetValue<string>();

        public int? XRechnungAusgabeFormat => GetValue<int?>();
        public int? Zahlungsart => GetValue<int?>();
        /// <summary>
        /// The stored number is cast to the enum without a check; a number with no enum member
        /// prints as digits, and no stored value gives null text.
        /// </summary>
        public Zahlungsart? ZahlungsartEnum => (Zahlungsart?)Zahlungsart;
        public string ZahlungsartText => ZahlungsartEnum?.ToString();
        public string Zahlungsbedingungen => GetValue<string>();
        public double? SkontoProzent => GetValue<double?>();
        public int? SkontoTage => GetValue<int?>();

        /// <summary>
        /// This property reads the column "Kontonr".
        /// </summary>
        public string KontoNr => GetValue<string>("Kontonr");
        public string BIC => GetValue<string>();
        public string Kontoinhaber => GetValue<string>();

        public string GetFieldText(string fieldName)
        {
            // Maps four property names to readable labels; any other name comes back unchanged.
            return fieldName switch
            {
                nameof(Adressat) => "Firma oder Vor- und Nachname",
                nameof(XRechnungAusgabeFormat) => "XRechnung-Ausgabeformat",
                nameof(Mail) => "E-Mail",
                nameof(PhoneNumber) => "Telefonnummer",
                _ => fieldName
            };
        }
    }
}
