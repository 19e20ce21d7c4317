/*
 * Builds SQL that sums all posted bookings of each invoice up to a cutoff into one row. It adds
 * address, title, country, Abgabeart and cancellation details. CreateAbgabeartTable loads the
 * Abgabeart list separately. Whether a Leistungsdatum column is read depends on HasLeistungsdatum,
 * which is checked each time the query is built.
 */
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System;
using System.Data;

namespace VELVORA.GEObüro.Data.SFibu
{
    public class Hiz2Data : SFibuData, IHiz2Data
    {
        private readonly IAdressDataManager adressDataManager;
        private readonly IHiz2Einstellungen hiz2Data;

        public Hiz2Data(IHiz2Einstellungen hiz2Data, IAdressDataManager adressDataManager, IDbConnector connector) : base(connector)
        {
            this.adressDataManager = adressDataManager;
            this.hiz2Data = hiz2Data;
        }

        protected override string GetQuery(int firma, DateTime stichTag)
        {
            // When HasLeistungsdatum is false, both the column and its join are empty strings, so
            // the query only loses that one column. The trailing comma and space in the column
            // text keep the select list valid where it sits before the Abgabeart columns.
            var hasLeistungsDatum = HasLeistungsdatum();
            var leistungsdatum = hasLeistungsDatum ? "gbauftraguserdaten.leistungsdatum, " : string.Empty;
            var joinUserdaten = hasLeistungsDatum ? "left join gbauftraguserdaten on gbauftrag.id=gbauftraguserdaten._#auftrag " : string.Empty;
            var firmaCondition = firma >= 0 ? "and gbrechnung.#firma=" + firma : "";

            // The placeholders run {0} street, {1} Leistungsdatum column, {2} cutoff, {3} user
            // data join and {4} company filter, so the argument order below must stay in step.
            // Only invoices with a Buchungszeichen appear. IsFirma is 1 whenever Firma is non-NULL
            // with any bytes, so a Firma of only spaces also counts.
            return string.Format(@"
select gbrechnung.Buchungszeichen, gbrechnung.Nummer, gbrechnung.öffentlich_rechtlich, 
	gbbuchung.Betrag, 
	gbvorgang.Datum, Frist, gbvorgang.#adresse, 
	gbadresse.ID as adressID, Anrede, GBTitel.Name as Titel, Vorname, Nachname, Vorname2, Nachname2, Name1, Name2, Name3, Name4, Firma, Abteilung, GBLand.Kurzname as Nation,{0} strasse, 
	gbadresse.plz, gbadresse.ort, gbadresse.postfach, gbadresse.postfachplz, gbadresse.postfachort, 
	{1}gbabgabeart.kurzname as AAnummer, gbabgabeart.name as AAname, storno.Nummer StornoNummer, CAST(CASE WHEN FIRMA IS NULL OR Datalength(FIRMA) = 0 THEN 0 ELSE 1 END AS BIT) as IsFirma
from gbrechnung 
left join gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert
join (
	select #Rechnung, sum(Betrag) Betrag from GBBuchung 
	where #Buchungsart>0 and Buchen=1 and Betrag<>0 and Datum<'{2}' 
	group by #Rechnung
) gbbuchung on gbrechnung.id=gbbuchung.#rechnung 
join gbvorgang on gbvorgang.id=gbrechnung.#vorgang 
join gbadresse on gbadresse.id=gbvorgang.#adresse 
join gbauftrag on gbauftrag.id=gbrechnung.#auftrag 
{3}
join gbauftragsart on gbauftragsart.id=gbauftrag.#auftragsart
left join gbabgabeart on gbauftragsart.#Abgabeart = gbabgabeart.ID
left join gbland on gbland.id=gbadresse.#land 
left join gbtitel on gbtitel.id=gbadresse.#Titel 
left outer join GBAdresseUserdaten on GBAdresseUserdaten.[_#Adresse] = GBAdresse.ID
where gbrechnung.buchungszeichen is not null {4} 
order by gbrechnung.nummer"
            , adressDataManager.Strasse
            , leistungsdatum
            , stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)
            , joinUserdaten
            , firmaCondition);
        }

        public DataTable CreateAbgabeartTable()
        {
            DataTable dataTable = new DataTable();

            // Reads every Abgabeart into columns AbgabeartNummer and AbgabeartBeschreibung. The
            // adapter is disposed once Fill has run, and an empty table comes back when no rows
            // exist.
            using (var adapter = connector.CreateDataAdapter("SELECT GBAbgabeart.Kurzname as AbgabeartNummer, GBAbgabeart.Name as AbgabeartBeschreibung from GBAbgabeart "))
            {
                adapter.Fill(dataTable);
            }

            return dataTable;
        }

    }
}
