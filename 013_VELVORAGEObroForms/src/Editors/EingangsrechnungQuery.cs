/*
 * Builds a loader query over GBEingangsrechnung by delegating to DefaultLoaderQuery. That query is
 * configured with extra columns, a per-invoice aggregate of GBBuchung and a join to the address
 * table. Only Where is computed here, from NurUnbezahlte; every other part comes straight from the
 * delegate.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Forms.Editors
{
    public class EingangsrechnungQuery : ILoaderQuery
    {
        private DefaultLoaderQuery query;

        public EingangsrechnungQuery(IAdressDataManager adressDataManager)
        {
            // Any {0} placeholder in the address name format is filled with an empty string.
            var adressenName = string.Format(adressDataManager.AdressName, "");

            // Name is built from fixed-width pieces: each value is padded with spaces and cut,
            // BelegNr and Offen to 20 characters and the due-date text to 30. BelegNr 123 becomes
            // "123" plus 17 spaces, and a missing date reads 'undefiniert'.
            var additinalColumns = new OrderedDictionary<string, string>
            {
                {"Name","left(cast(BelegNr as varchar) + replicate(' ',20),20) " +
                        "+ left(cast(Offen as varchar) + replicate(' ',20),20) " +
                        "+ left(' fällig am: ' + ISNULL(cast(cast(fällig_am as date) as varchar),'undefiniert') + replicate(' ',30),30) " +
                        "+ case when RechnungsNr is null then '' else ' Lieferant-Nr.: ' + RechnungsNr  + ' ' end + " + adressenName}, //Breite + Spalten in XML geeignet adaptieren
                { "BelegNr", null},
                { "fällig_am", null},
                { "Rechnungsnr", null },
                { "Adresse", adressenName ?? "" }
            };

            // The inner join keeps only invoices that have bookings. Offen is the negated sum of
            // all bookings, and Betrag skips bookings with #Buchungsart -1.
            var join =
@"
join(
	select #Eingangsrechnung, 				
				sum(case when #Buchungsart<>-1 then betrag else 0 end) as Betrag, 
				-sum(betrag) as Offen, 
				max(Datum) as letzte, 				
				max(#Konto#Gegenkonto) as #Konto#Gegenkonto 
	from GBBuchung WITH (NOLOCK)
	where #Eingangsrechnung is not null 
	group by #Eingangsrechnung
) t on #Eingangsrechnung=GBEingangsrechnung.ID 
join GBAdresse a on a.ID = GBEingangsrechnung.#Adresse 
";

            this.query = new DefaultLoaderQuery("GBEingangsrechnung", "GBEingangsrechnung.ID", additinalColumns, join, "", "");
        }

        public bool NurUnbezahlte
        { get; set; }

        public string TabellenName
        {
            get { return query.TabellenName; }
        }

        public string IDName
        {
            get { return query.IDName; }
        }

        public string SpaltenOhneID
        {
            get { return query.SpaltenOhneID; }
        }

        public string Joins
        {
            get { return query.Joins; }
        }

        /// <summary>
        /// Filters on the Offen column of the joined aggregate; the delegate's own Where is not
        /// used.
        /// </summary>
        public string Where
        {
            get { 
                if (NurUnbezahlte)
                {
                    return "offen <> 0";
                }

                return "";
            }
        }

        public string Order
        {
            get { return query.Order; }
        }
    }
}
