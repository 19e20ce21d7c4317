/*
 * Builds SQL listing each posted booking of invoices that have a Buchungszeichen, skipping booking
 * types whose value modulo 100 is 3. Each row carries address, account name, order and
 * cancellation details. Two settings switch columns between real values and NULL, so the column
 * set stays the same whatever they hold. GetKundennummer reads one address's Kundennummer.
 */
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System;

namespace VELVORA.GEObüro.Data.SFibu
{
    public class HuelData : SFibuData, IHuelData
    {
        private readonly IAdressDataManager adressDataManager;
        private readonly IHUELEinstellungen einstellungen;

        public HuelData(IDbConnector connector, IAdressDataManager adressDataManager, IHUELEinstellungen einstellungen) : base(connector)
        {
            this.einstellungen = einstellungen;
            this.adressDataManager = adressDataManager;
        }

        protected override string GetQuery(int firma, DateTime stichTag)
        {
            // Rechnungsdatum carries the Vorgang date only under Datum_Rechnungsvorgang. Paragraph
            // is filled only under Leistungsparagraph, from a non-NULL Paragraph among the
            // articles of the order's invoice data. It is wrapped in parentheses below so it
            // serves as a scalar subquery.
            var rechnungsdatum = einstellungen.Kassentext3 == HUEL_Kassentext3.Datum_Rechnungsvorgang ? "gbvorgang.Datum" : "NULL";
            var paragraph = einstellungen.Kostenart == HUEL_Kostenart.Leistungsparagraph
                ? "SELECT TOP 1 Paragraph\r\n" +
                  "	 FROM GBRechnungsdaten\r\n" +
                  "	 JOIN GBRechnungsdatenArtikelstamm on GBRechnungsdaten.ID=GBRechnungsdatenArtikelstamm.#Rechnungsdaten\r\n" +
                  "   WHERE GBRechnungsdaten.#auftrag=GBAUftrag.ID AND GBRechnungsdatenArtikelstamm.Paragraph IS NOT NULL"
                : "NULL";

            // Frist falls back to the Vorgang date plus 30 days when none is set. The address's
            // Kundennummer is exposed as AdressIdFremdverfahren, and gbkonto.ID as KontoID.
            var query = $@"
select
	gbrechnung.nummer,
	GBRechnung.Buchungszeichen, 
	gbbuchung.*,
	gbvorgang.datum,
	isnull(gbvorgang.frist,gbvorgang.datum+30) Frist,
	Anrede,
	GBTitel.Name as Titel,
	Firma,
	Abteilung,
	Vorname,
	Nachname,
	{adressDataManager.Strasse} strasse,
	plz,
	ort,
	postfach,
	postfachplz,
	postfachort,
	kundennummer as AdressIdFremdverfahren, 
	gbkonto.name as haushaltsstelle, 
	gbauftrag.nummer as auftragsnummer,
	gbauftrag.betreff,
	gbland.Kurzname as Nation,
	storno.Nummer StornoNummer,
  gbauftragsart.Name Auftragsart,
  gbauftrag.Lage Lage,
  {rechnungsdatum} Rechnungsdatum,
	({paragraph}) Paragraph,
	gbkonto.ID KontoID
from gbrechnung 
left join gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert 
join gbbuchung on gbrechnung.id=#rechnung 
join gbkonto on gbkonto.id=#konto 
join gbvorgang on gbvorgang.id=gbrechnung.#vorgang 
join gbadresse on gbadresse.id=#adresse 
join gbauftrag on gbauftrag.id=gbrechnung.#auftrag 
join gbauftragsart on gbauftragsart.id=gbauftrag.#auftragsart 
left join gbland on gbland.id=gbadresse.#Land 
left join gbtitel on gbtitel.id=gbadresse.#Titel 
where GBRechnung.Buchungszeichen is not null 
	and #buchungsart%100 != 3
	and buchen=1
	and GBBuchung.Datum<'{stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)}'
	{(firma >= 0 ? "and gbrechnung.#firma=" + firma : "")}
order by gbrechnung.nummer";
            return query;
        }

        public string GetKundennummer(int adressID)
        {
            string query = "select GBAdresse.Kundennummer FROM GBAdresse where GBAdresse.ID=" + adressID;
            return connector.ExecuteScalar<string>(query);
        }

    }
}
