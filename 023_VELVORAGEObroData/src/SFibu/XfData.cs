/*
 * Supplies SFibu export data: GetQuery overrides the base query with an invoice select, and the
 * other methods read lookup tables and a company name through the inherited connector. GetQuery
 * builds its communication subquery from the address manager handed to the constructor.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data.SFibu
{
    public class XfData : SFibuData, IXfData
    {
        /// <summary>
        /// Used only for AdressKommunikationSELECT inside GetQuery; a null manager makes GetQuery
        /// throw.
        /// </summary>
        private readonly IAdressDataManager adressDataManager;

        public XfData(IDbConnector connector, IAdressDataManager adressDataManager) : base(connector)
        {
            this.adressDataManager = adressDataManager;
        }

        protected override string GetQuery(int firma, DateTime stichTag)
        {

            // Bookings are summed per invoice and VAT rate. A booking counts only if its type is
            // positive and does not end in 3 modulo 100 (103 and 203 are dropped, 104 kept), its
            // amount is non-zero, buchen=1, and its date lies before the cut-off. The cut-off is
            // written as an invariant eight-digit yyyyMMdd literal, and the strict comparison
            // leaves out the cut-off day itself. Frist falls back to the document date,
            // StornoNummer is NULL for invoices that are not cancelled, and a negative firma adds
            // no company filter.
            return @"
select gbrechnung.Buchungszeichen, gbrechnung.nummer, gbrechnung.#auftrag, gbbuchung.betrag,
	gbbuchung.ustSatz,gbvorgang.datum,
	isnull(gbvorgang.frist, gbvorgang.datum) frist,
	gbbenutzer.kurzname Benutzer,
	gbadresse.*,
	komm.*,
	gbadresseuserdaten.*,
	gbauftrag.nummer auftragsnummer, gbauftragsart.Finanzposition, storno.Nummer StornoNummer
from gbrechnung
left join gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert

join (

	select #rechnung, sum(betrag) Betrag, ustSatz
	from gbbuchung
	where #Buchungsart>0 and #Buchungsart%100 != 3 and Betrag<>0 and Datum<'" + stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)+ "' and buchen=1" +
	@"
	group by #rechnung, ustSatz

) gbbuchung on gbrechnung.id=gbbuchung.#rechnung

join gbvorgang on gbvorgang.id=gbrechnung.#vorgang
join gbbenutzer on #benutzer#bearbeiter = gbbenutzer.id
join gbadresse on gbadresse.id=gbvorgang.#adresse
join gbauftrag on gbauftrag.id=gbrechnung.#auftrag
join gbauftragsart on gbauftragsart.id=gbauftrag.#auftragsart
left join (" + adressDataManager.AdressKommunikationSELECT +") komm on komm.#adresse=gbadresse.id" +
@"
left join gbadresseuserdaten on _#adresse=gbadresse.id

where 1=1 " + (firma >= 0 ? $"and gbrechnung.#Firma={firma}" : " ") + @"
order by gbrechnung.nummer";

        }


        /// <summary>
        /// Erzeugt eine Hashtable aller in der Datenbank vorhandenen 
        /// Titel (GBTitel.ID, GBTitel.Name)
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, string> CreateTitelHash()
        {
            Dictionary<int, string> hash;

            const string select = @"select ID, Name from GBTitel";

            hash = new Dictionary<int, string>();

            using (var cmd = connector.CreateCommand(select))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Add throws on a duplicate ID, and the string cast throws when Name is
                        // NULL.
                        hash.Add((int)reader[0], (string)reader[1]);
                    }
                }
            }

            return hash;
        }

        /// <summary>
        /// Erzeugt eine Hashtable aller in der Datenbank vorhandenen 
        /// Ländernamen (GBLand.ID, GBLand.Kurzname)
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, string> CreateLandHash()
        {
            Dictionary<int, string> hash;

            const string select = @"select ID, Kurzname from GBLand";

            hash = new Dictionary<int, string>();

            using (var cmd = connector.CreateCommand(select))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same reading as the titles: a duplicate ID or a NULL Kurzname throws.
                        hash.Add((int)reader[0], (string)reader[1]);
                    }
                }
            }

            return hash;
        }

        public string GetFirma(int adressID)
        {
            // The address ID is inserted into the text as an integer literal.
            return connector.ExecuteScalar<string>($@"select Firma from gbadresse where ID={adressID}");
        }
    }

}
