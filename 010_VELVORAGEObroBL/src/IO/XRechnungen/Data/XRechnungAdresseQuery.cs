/*
 * Builds the SQL that loads one address's invoice data: name and postal fields, the bank's BIC,
 * tax and register details, e-invoice settings, and one phone number and one mail address. The id
 * is written into the SQL text, so Parameters stays null.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.IO.XRechnungen.Data
{
    public class XRechnungAdresseQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters => null;

        /// <summary>
        /// Phone rows (Typ 0) and mail rows (Typ 3) are joined separately, so 2 phones and 3 mails
        /// give 6 rows. TOP 1 with this order by keeps the pair with the lowest Sortierung, and the
        /// left joins still return the address when either is missing.
        /// </summary>
        public string Select => $@"
SELECT TOP 1
	Firma, Vorname, Nachname, PLZ, Ort, Kundennummer, Strasse, Hausnr, GlobaleNummer, KennungVerkäufer, LeitwegId, UstIdNr, XRechnungAusgabeFormat, Zahlungsart, SkontoProzent, SkontoTage, Zahlungsbedingungen,
	Kontonr, GBBlz.BIC, PhoneNumbers.Wert as PhoneNumber, Mails.Wert as Mail, Steuernummer, Kontoinhaber,
	Geschäftsprozesstyp,
	Geschäftsführer,
	Handelsregister,
	Postfach, PostfachPlz, PostfachOrt, Adresszusatz
from GBAdresse
left outer join GBBlz on GBBlz.ID = GBAdresse.#Blz
left outer join GBAdresseKommunikation PhoneNumbers on PhoneNumbers.Typ=0 and PhoneNumbers.#Adresse = GBAdresse.ID
left outer join GBAdresseKommunikation Mails on Mails.Typ=3 and Mails.#Adresse = GBAdresse.ID
where GBAdresse.ID = {AdressId}
order by PhoneNumbers.Sortierung, Mails.Sortierung
";

        public string TableSelect => "SELECT * FROM GBAdresse";

        public int AdressId { get; }

        public XRechnungAdresseQuery(int adressId)
        {
            AdressId = adressId;
        }
    }
}
