/*
 * Note categories for XRechnung invoices, labelled in German through DescriptionAttribute. Values
 * are implicit except Hinweise = 3, so the numbering is 0, 1, then 3 to 11, and 2 is never used.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base.Enums
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum XRechnungBemerkungsart
    {
        [Description("Zusätzliche Konditionen")]
        ZusätzlicheKonditionen,

        [Description("Preiskonditionen")]
        Preiskonditionen,

        /// <summary>
        /// The explicit 3 makes AngabenZumUnternehmen 4, Lieferantenbemerkung 5 and Unbekannt 6, up
        /// to Steuerrecht 11; changing it shifts every later member.
        /// </summary>
        [Description("Hinweise bezüglich Abrechnung")]
        Hinweise = 3,

        [Description("Angaben zum Unternehmen")]
        AngabenZumUnternehmen,

        [Description("Bemerkungen von oder für Lieferanten")]
        Lieferantenbemerkung,

        [Description("Unbekannt/Sonstiges")]
        Unbekannt,

        // the note kinds the e-invoice writer (GEObüro BL XRechnungController) gives subject codes
        [Description("Allgemeine Informationen")]
        Allgemein,

        [Description("Sonstige rechtliche Angaben")]
        SonstigeRechtliche,

        [Description("Zahlungsbedingungen")]
        Zahlungsbedingungen,

        [Description("Handelsregister")]
        Handelsregister,

        [Description("Steuerrecht")]
        Steuerrecht

    }
}
