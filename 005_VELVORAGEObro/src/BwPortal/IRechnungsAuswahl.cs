/*
 * A selectable invoice entry. The Auswahl flag marks whether the entry is picked, next to the
 * invoice, order and address ids, invoice number, booking reference, recipient name and address,
 * and fee.
 */
using System;

namespace VELVORA.GEObüro.BwPortal
{
    public interface IRechnungsAuswahl
    {
        int AdresseId { get; set; }

        int AuftragId { get; set; }

        bool Auswahl { get; set; }

        int RechnungId { get; set; }
        Int32? EnaioId { get; set; }
        /// <summary>
        /// Rechnungsnummer is long, unlike the int ids, so it can hold numbers above 2,147,483,647.
        /// </summary>
        long Rechnungsnummer { get; set; }
        string Buchungszeichen { get; set; }
        Int32? DokumentId { get; set; }
        string Firma { get; set; }
        string Familienname { get; set; }
        string Vorname { get; set; }
        string Strasse { get; set; }
        string Hausnummer { get; set; }
        string Postleitzahl { get; set; }
        string Ort { get; set; }
        decimal Gebuehr { get; set; }
    }
}
