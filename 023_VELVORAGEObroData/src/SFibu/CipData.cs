/*
 * Builds the SQL text that lists each posted booking of an invoice dated before a cutoff. Each row
 * carries its invoice, the Vorgang date and deadline, the billing address, the order, the booked
 * account number and the number of any cancelled invoice. The address manager supplies the street
 * expression spliced into the select list.
 */
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Data.SFibu
{
    public class CipData : SFibuData
    {
        private readonly IAdressDataManager adressDataManager;

        public CipData(IDbConnector connector, IAdressDataManager adressDataManager) : base(connector)
        {
            this.adressDataManager = adressDataManager;
        }

        protected override string GetQuery(int firma, DateTime stichTag)
        {
            // Kontonummer takes Kontonummer_alt only when the invoice has UstAlt=1 and that field
            // is set. A negative firma adds no company filter. abs() in the ordering puts a number
            // such as -12 beside 12.
            var query = $@"
SELECT gbrechnung.nummer,
	gbbuchung.datum, gbbuchung.betrag,
	gbvorgang.datum rechdatum, gbvorgang.frist,
	gbadresse.ID as adressID, Anrede, #PAnrede, Vorname, Nachname, Firma, Abteilung,{adressDataManager.Strasse} strasse, gbadresse.plz,gbadresse.ort, gbadresse.postfach, gbadresse.postfachplz,gbadresse.postfachort,
	gbauftrag.betreff, gbauftrag.objekt,
	case when GBRechnung.UstAlt=1 and GBKonto.Kontonummer_alt is not null
			then GBKonto.Kontonummer_alt
			else GBKonto.Kontonummer end Kontonummer,
	gbland.Kurzname as Nation,
	storno.Nummer StornoNummer
from gbrechnung
left join gbrechnung storno on storno.ID = gbrechnung.#Rechnung#Storniert
join gbbuchung on gbrechnung.id = gbbuchung.#rechnung
join gbvorgang on gbvorgang.id = gbrechnung.#vorgang
join gbadresse on gbadresse.id = gbvorgang.#adresse
join gbauftrag on gbauftrag.id = gbrechnung.#auftrag
join gbauftragsart on gbauftragsart.id = gbauftrag.#auftragsart
join GBKonto on GBBuchung.[#Konto] = GBKonto.ID
left join gbland on gbland.ID = GBADresse.#Land
where #Buchungsart>0 and GBBuchung.Betrag<>0
	and GBBuchung.Datum<'{stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)}'
	{(firma >= 0 ? " and gbrechnung.#Firma=" + firma : "")}
	and GBBuchung.buchen=1
order by abs(gbrechnung.nummer), betrag";
            return query;
        }
    }
}
