/*
 * Builds the SQL for SFibuData.CreateTable: one row per invoice and VAT rate with the summed
 * booking amount, plus the sum of bookings whose #Buchungsart%100 equals 3 as UstBetrag. Each
 * invoice also gets comma-separated article names, comma-separated quoted paragraphs and
 * '#'-separated account names, all built through FOR XML PATH concatenation.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.Linq;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.Data.SFibu
{
	public class SapGarmezaData : SFibuData
	{
		private readonly ISapGarmezaEinstellungen sapGarmezaEinstellungen;

		public SapGarmezaData(IDbConnector connector, ISapGarmezaEinstellungen sapGarmezaEinstellungen) : base(connector)
		{
			this.sapGarmezaEinstellungen = sapGarmezaEinstellungen;
		}

		protected override string GetQuery(int firma, DateTime stichTag)
		{
			// "(1=1)" keeps the WHERE clause valid when firma is negative and no company filter
			// applies.
			string weFilter =
				firma >= 0 ?
					"gbrechnung.#Firma=" + firma
					: "(1=1)";

			// A left join keeps invoices that have no bookings with remainder 3 and leaves their
			// UstBetrag null; an inner join drops those invoices.
			string joinType = sapGarmezaEinstellungen.InklusiveRechnungenOhneUmsatzsteuer
				? "left"
				: "inner";

			// Both derived tables use this yyyyMMdd cutoff. The Haushaltsstellen list instead
			// takes bookings dated before the current Central European time, and only accounts
			// whose name contains a slash.
			string stichTagAsString = stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
			// STUFF(..., 1, 1, '') removes the leading separator, so ",A,B" becomes "A,B". Article
			// names skip items without a revenue account and items whose short name contains UST,
			// and the lists follow Sortierung.
			string query = $@"
				select gbrechnung.nummer, gbrechnung.#auftrag,
						gbbuchung.betrag, gbbuchung.ustSatz, gbbuchungUst.Betrag UstBetrag,
						gbvorgang.frist, GBAdresseUserdaten.FAD, GBAdresseUserdaten.Kunden_privat,
						STUFF(( SELECT ',' + Artikels.Name
							FROM GBArtikelstamm Artikels
							inner join GBRechnungsdatenArtikelstamm ArtikelListe on ArtikelListe.#Artikelstamm = Artikels.ID 
								AND ArtikelListe.#Rechnungsdaten = GBRechnungsdaten.ID
							where Artikels.#Erlöskonto is not null and Artikels.Kurzname not like '%UST%'
							order by ArtikelListe.Sortierung
						  FOR
							XML PATH('')
						  ), 1, 1, '') AS 'Leistungen',
						STUFF(( SELECT ',""' + Artikels.Paragraph + '""'
							FROM GBArtikelstamm Artikels
							inner join GBRechnungsdatenArtikelstamm ArtikelListe on ArtikelListe.#Artikelstamm = Artikels.ID 
								AND ArtikelListe.#Rechnungsdaten = GBRechnungsdaten.ID
							order by ArtikelListe.Sortierung
						  FOR
							XML PATH('')
						  ), 1, 1, '') AS 'Paragraphen',
						STUFF(( SELECT '#' + haushaltsstellen.Name + ''
							FROM GBBuchung buchungen
							inner join GBKonto haushaltsstellen on buchungen.#Konto = haushaltsstellen.ID
							where buchungen.Datum<CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') 
								and buchungen.buchen=1 
								and buchungen.#Rechnung = GBRechnung.ID
								and haushaltsstellen.name like '%/%'
						  FOR
							XML PATH('')
						  ), 1, 1, '') AS 'Haushaltsstellen',
						gbauftragsart.finanzposition

						from gbrechnung
						inner join (
							select #rechnung, sum(betrag) Betrag, ustSatz 
							from gbbuchung
							where #Buchungsart>0 and #Buchungsart%100 != 3 and Betrag<>0 and Datum<'{stichTagAsString}' and buchen=1
							group by #rechnung, ustSatz
							) gbbuchung 
							on gbrechnung.id=gbbuchung.#rechnung
						
						{joinType} join (
							select #rechnung, sum(betrag) Betrag
							from gbbuchung
							where #Buchungsart>0 and #Buchungsart%100 = 3 and Betrag<>0 and Datum<'{stichTagAsString}' and buchen=1
							group by #rechnung
							) gbbuchungUst
							on gbrechnung.id=gbbuchungUst.#rechnung
							
						inner join gbvorgang on gbvorgang.id=gbrechnung.#vorgang
						inner join gbauftrag on gbauftrag.id=gbrechnung.#auftrag
						inner join gbauftragsart on gbauftragsart.id=gbauftrag.#auftragsart
						inner join gbadresse on gbadresse.id=gbvorgang.#adresse
						inner join GBAdresseUserdaten on GBAdresseUserdaten._#Adresse = GBAdresse.ID
						left outer join GBRechnungsdaten on GBREchnungsdaten.ID = GBRechnung.#Rechnungsdaten
						where {weFilter}
						order by gbrechnung.nummer
					";

			return query;
		}
	}
}
