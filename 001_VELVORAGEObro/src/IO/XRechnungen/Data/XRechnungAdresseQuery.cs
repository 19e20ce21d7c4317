/*
 * Builds the query that reads one address for an XRechnung invoice, together with its bank's BIC,
 * a phone number and a mail address.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections;
using System.Collections.Generic;

namespace VELVORA.GEObüro.IO.XRechnungen.Data
{
    public class XRechnungAdresseQuery : ISelectQuery
    {
        public int AdressId { get; }

        public XRechnungAdresseQuery(int adressId)
        {
            AdressId = adressId;
        }

        public IEnumerable<object> Parameters => null;

        /// <summary>
        /// Each phone (Typ 0) and mail (Typ 3) entry multiplies the joined rows, so sorting by
        /// their Sortierung and taking TOP 1 picks the first-sorted of each. An address without
        /// them still returns, with nulls in those columns. nameof ties three column names to the
        /// GBAdresse property names.
        /// </summary>
        public string Select => $@"
SELECT TOP 1
	Firma, Vorname, Nachname, PLZ, Ort, Kundennummer, Strasse, Hausnr, GlobaleNummer, KennungVerkäufer, LeitwegId, UstIdNr, XRechnungAusgabeFormat, Zahlungsart, SkontoProzent, SkontoTage, Zahlungsbedingungen,
	Kontonr, GBBlz.BIC, PhoneNumbers.Wert as PhoneNumber, Mails.Wert as Mail, Steuernummer, Kontoinhaber,
	{nameof(GBAdresse.Geschäftsprozesstyp)},
	{nameof(GBAdresse.Geschäftsführer)},
	{nameof(GBAdresse.Handelsregister)},
	Postfach, PostfachPlz, PostfachOrt, Adresszusatz
from GBAdresse
left outer join GBBlz on GBBlz.ID = GBAdresse.#Blz
left outer join GBAdresseKommunikation PhoneNumbers on PhoneNumbers.Typ=0 and PhoneNumbers.#Adresse = GBAdresse.ID
left outer join GBAdresseKommunikation Mails on Mails.Typ=3 and Mails.#Adresse = GBAdresse.ID
where GBAdresse.ID = {AdressId}
order by PhoneNumbers.Sortierung, Mails.Sortierung
";

        public string TableSelect => "SELECT * FROM GBAdresse";
    }
}
