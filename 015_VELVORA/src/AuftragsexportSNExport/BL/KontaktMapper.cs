/*
 * Copies an address record into the portal's contact and address types: name, organisation, e-mail
 * and one phone number on the contact, and ID, street, house number, postcode, town and country on
 * the nested address.
 */
using VELVORA.AuftragsexportSN.Contracts;
using PortalSNExport.Model.PortalSn;

namespace VELVORA.AuftragsexportSNExport.BL
{
    internal static class KontaktMapper
    {
        internal static kontaktType CreateKontaktTypeFrom(IAdresse adresse)
        {
            var kontakt = new kontaktType();
            FillKontaktFromAdresse(kontakt, adresse);
            return kontakt;
        }

        /// <summary>
        /// Overwrites these fields on an existing contact, so values already set are replaced, null
        /// included.
        /// </summary>
        internal static void FillKontaktFromAdresse(kontaktType kontakt, IAdresse adresse)
        {
            kontakt.name = adresse.Nachname;
            kontakt.vorname = adresse.Vorname;
            kontakt.organisation = adresse.Firma;
            kontakt.adresse = CreateAdresseTypeFrom(adresse);
            kontakt.email = adresse.Email;
            kontakt.telefon = GetTelefonnummer(adresse);
        }

        /// <summary>
        /// Prefers Telefonnummer and falls back to Handynummer; a value that is empty or starts
        /// with '&lt;' counts as missing, so if both fail the result is null.
        /// </summary>
        private static string GetTelefonnummer(IAdresse adresse)
        {
            if (PropertyValidation.IsValidString(adresse.Telefonnummer)) return adresse.Telefonnummer;
            if (PropertyValidation.IsValidString(adresse.Handynummer)) return adresse.Handynummer;
            return null;
        }

        internal static adresseType CreateAdresseTypeFrom(IAdresse adresse)
            => new adresseType
            {
                ID = adresse.AdresseId,
                strasse = adresse.Straße,
                hnr = adresse.Hausnummer,
                plz = adresse.Postleitzahl,
                ort = adresse.Ort,
                land = adresse.Land
            };
    }
}
