/*
 * Builds SQL listing every posted, non-zero booking dated before the cutoff whose type modulo 100
 * is 1, 2 or 4. Each row carries address, communication, order, Gemarkung and cancellation
 * details. GetAbgabeart looks up the Abgabeart Nummer of an Auftragsart.
 */
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using System;

namespace VELVORA.GEObüro.Data.SFibu
{
    public class InfomaData : SFibuData, IInfomaData
    {
        private readonly IAdressDataManager adressDataManager;

        public InfomaData(IDbConnector connector, IAdressDataManager adressDataManager) : base(connector)
        {
            this.adressDataManager = adressDataManager;
        }

        protected override string GetQuery(int firma, DateTime stichTag)
        {
            // The row_number subquery keeps, for each order, only the GBAuftragGemarkung row with
            // the lowest ID, so orders with several entries do not multiply the booking rows.
            // StornoFrist is the deadline of the cancelled invoice's Vorgang. The communication
            // subquery from the address manager must expose #adresse, email, telefon, fax, handy
            // and web.
            return string.Format(@"
select  gbrechnung.Buchungszeichen, gbrechnung.nummer, gbrechnung.datum, 
				gbrechnung.#Rechnung#storniert,
				gbbuchung.betrag, #Buchungsart , gbbuchung.ustSatz,
				gbvorgang.datum as vorgangsdatum, gbvorgang.frist,
				Anrede,
				Vorname, Nachname,Vorname2, Nachname2, Firma, Abteilung, gbland.Kurzname as Nation, {0} 
				strasse, gbadresse.plz,gbadresse.ort, 
				ak.email,ak.telefon,ak.fax,ak.handy,ak.web,
				gbadresse.kundennummer, gbadresse.ID as AdressID, gbauftrag.betreff, GBAuftrag.Lage, GBAuftrag.#Auftragsart
				, storno.Nummer StornoNummer
				, stornoVorgang.Frist StornoFrist
				, gem.name as gemarkung, g.flurstück 
from gbrechnung 
left join gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert 
left outer join GBVorgang stornoVorgang ON stornoVorgang.ID = storno.#Vorgang
join gbbuchung on gbrechnung.id=gbbuchung.#rechnung 
join gbvorgang on gbvorgang.id=gbrechnung.#vorgang 
join gbadresse on gbadresse.id=gbvorgang.#adresse 
join gbauftrag on gbauftrag.id=gbrechnung.#auftrag 
join gbauftragsart on gbauftragsart.id=gbauftrag.#auftragsart 
left join gbland on gbland.ID = gbadresse.#Land 
left join (
	select #Auftrag, #Gemarkung, Flurstück, rownummer 
	from (

		/* je Auftrag die erste Gemarkungszeile */
		select GBAuftragGemarkung.*, row_number() over (partition by #auftrag order by GBAuftragGemarkung.ID) as rownummer 
		from GBAuftragGemarkung

	) as a
	where a.rownummer = 1
) g on g.#Auftrag = gbauftrag.ID 
left join GBGemarkung gem on g.#Gemarkung = gem.ID 
left outer join (
	{1}
) ak on ak.#adresse=GBADRESSE.ID 
where #Buchungsart%100 in (1,2,4) 
			and Betrag<>0 
			and GBBuchung.Datum<'{2}' {3}
			and GBBuchung.buchen=1
order by gbrechnung.nummer",
                adressDataManager.Strasse,
                adressDataManager.AdressKommunikationSELECT,
                stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture),
                (firma >= 0) ? $"and gbrechnung.#Firma={firma}" : ""
            );
        }

        public object GetAbgabeart(int auftragsArt)
        {
            // The right join keeps an Auftragsart that has no Abgabeart and returns a NULL Nummer
            // for it. An unknown Auftragsart ID yields no row.
            string SQL = "select GBAbgabeart.Nummer from GBAbgabeart right join GBAuftragsart on GBAbgabeart.id=GBAuftragsart.#Abgabeart where GBAuftragsart.ID=" + auftragsArt;
            return connector.ExecuteScalar<object>(SQL);
        }
    }
}
