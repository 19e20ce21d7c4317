/*
 * Builds SQL for a booking export and manages a value named InfomaDoppikNr in GBParameter.
 * GetQuery first checks the schema, then assembles optional columns, joins and filters from the
 * settings taken at construction. It returns one row per booking with address, communication,
 * bank, account, order and parent-invoice details. The remaining methods read, create and update
 * the InfomaDoppikNr row.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System;

namespace VELVORA.GEObüro.Data.SFibu
{
    public class InfomaDoppikData : SFibuData, IInfomaDoppikData
    {
        private IINFOMADOPPIKEinstellungen einstellungen;

        public InfomaDoppikData(IDbConnector connector, ISFibuParameter parameter) : base(connector)
        {
            this.einstellungen = parameter.SFibuInfomaDoppikEinstellungenDef;
        }

        protected override string GetQuery(int firma, DateTime stichTag)
        {
            var countQuery = @"
SELECT count(column_name) Anzahl
FROM INFORMATION_SCHEMA.COLUMNS 
WHERE TABLE_NAME = 'GBAuftragUserdaten' AND column_name IN ('Sachkonto','Kostenstellencode','Kostenträgercode')";

            // All three columns Sachkonto, Kostenstellencode and Kostenträgercode must exist in
            // GBAuftragUserdaten. With only one or two present, all three are selected as NULL and
            // no join is added. IsAuftragUserdaten tells the reader which case applied.
            var userDatenExists = connector.ExecuteScalar<int>(countQuery) == 3;

            var userDatenSelect = userDatenExists ? @"gbauftragUserdaten.Sachkonto,
	gbauftragUserdaten.Kostenstellencode,
	gbauftragUserdaten.Kostenträgercode" : @"NULL Sachkonto,
	NULL Kostenstellencode,
	NULL Kostenträgercode";

            userDatenSelect += $", CAST({(userDatenExists ? "1" : "0")} as BIT) IsAuftragUserdaten";

            var userDatenJoin = userDatenExists ?
                $"left join gbauftragUserdaten ON gbauftragUserdaten._#Auftrag=GBAuftrag.ID" :
                "";

            // Single quotes in the Kurzname are doubled, so a'b becomes 'a''b'. If no Vorgangsart
            // has that Kurzname, the comparison is with NULL and no row passes. If several match,
            // the subquery returns more than one value and the statement fails.
            var vorgangsartCondition = string.IsNullOrWhiteSpace(einstellungen.RechnungsVorgangsartKurzname) ? "" : "AND GBVorgang.#Vorgangsart=(SELECT ID FROM GBVorgangsart WHERE Kurzname='" + einstellungen.RechnungsVorgangsartKurzname.Replace("'", "''") + "')";

            // With a Buchungsdatum Kurzname set, BelegDatum is the latest date of any Vorgang of
            // that kind on the order. It falls back to the invoice date when the order has no such
            // Vorgang.
            var buchungsdatumSelect = string.IsNullOrWhiteSpace(einstellungen.BuchungsdatumVorgangsartKurzname) ? "gbrechnung.Datum" : "ISNULL(BuchungsVorgang.Datum,gbrechnung.Datum)";

            var buchungsdatomJoin = string.IsNullOrWhiteSpace(einstellungen.BuchungsdatumVorgangsartKurzname) ? "" : $@"left join (
SELECT #Auftrag,MAX(Datum) Datum
FROM GBVorgang 
join GBVorgangsart ON GBVorgang.#Vorgangsart=GBVorgangsart.ID
WHERE GBVorgangsart.Kurzname = '{einstellungen.BuchungsdatumVorgangsartKurzname.Replace("'", "''")}'
GROUP BY #Auftrag
) BuchungsVorgang ON BuchungsVorgang.#Auftrag=GBAuftrag.ID";

            // Bookings whose type modulo 100 is 3 show their amount in Ust; all others show 0.
            // Each communication subquery keeps max(Wert) per address and typ, so an address adds
            // at most one row per kind. For a negative invoice number, rparent finds the invoice
            // with the positive number, so -17 joins 17, and that invoice's Vorgang deadline
            // becomes ParentFrist. Rows sort by invoice number, then by booking type modulo 100.
            var query = $@"
select 
	gbadresse.Anrede, gbtitel.name as titel, gbadresse.id as AdressID, 
	gbadresse.firma, gbadresse.abteilung, gbadresse.vorname, gbadresse.nachname, gbadresse.#PAnrede as PAnrede, gbadresse.#PAnrede#PAnrede2 as PAnrede2, 
	gbadresse.strasse, gbadresse.hausnr, gbadresse.plz, gbadresse.ort, gbland.sapid as land, 
	tel.Wert as tel, fax.Wert as fax, mail.Wert as mail, home.Wert as home, 
	gbrechnung.Buchungszeichen as Buchungszeichen, 
	gbrechnung.nummer as nummer, 
	gbrechnung.Datum as RechDatum, 
	{buchungsdatumSelect} as BelegDatum, 
	gbrechnung.#Rechnung#storniert, 
	gbvorgang.frist as RechFrist, 
	gbrechnung.öffentlich_rechtlich, 
	gbbuchung.id as BuchungNummer, 
	gbbuchung.Datum as Datum, 
	gbbuchung.betrag as Betrag, 
	case when #Buchungsart%100 =3 then gbbuchung.betrag else 0 end as Ust, 
	gbbuchung.ustSatz as ustSatz, 
	gbkonto.kontonummer as Konto, 
	gbkonto.name as Kontoname,	
	debitorkonto.kontonummer as Debitorenkontonummer, 
	gbadresse.kundennummer, 
	gbadresse.kundennummer as Kontonummer, 
	gbauftragsart.name as auftragsart, 
	gbadresse.id as #Adresse, 
	vparent.frist as ParentFrist, storno.Nummer StornoNummer,
	gbabgabeart.Nummer as Abgabeart,
	gbabgabeart.Name as AbgabeartName,
	GBAdresse.Kontonr IBAN,
	GBBlz.BIC, 
	NULL Mandatsreferenz,
	NULL UnterschriftMandat,
	{userDatenSelect}
from gbrechnung 
left join gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert 
join gbbuchung on gbrechnung.id=gbbuchung.#rechnung 
left join gbkonto on gbkonto.id = gbbuchung.#konto 
join gbvorgang on gbvorgang.id=gbrechnung.#vorgang 
join gbadresse on gbadresse.id=gbvorgang.#adresse 
left join gbBLZ on gbadresse.#BLZ = gbblz.ID
left join gbkonto as debitorkonto on debitorkonto.id = gbadresse.#konto 
left join gbtitel on gbtitel.id = gbadresse.#titel 
left join gbland on gbland.id = gbadresse.#land 
left join (select #adresse, max(Wert) as Wert from gbadressekommunikation where typ = 0 group by #adresse) as tel on gbadresse.id = tel.#adresse 
left join (select #adresse, max(Wert) as Wert from gbadressekommunikation where typ = 2 group by #adresse) as fax on gbadresse.id = fax.#adresse 
left join (select #adresse, max(Wert) as Wert from gbadressekommunikation where typ = 3 group by #adresse) as mail on gbadresse.id = mail.#adresse 
left join (select #adresse, max(Wert) as Wert from gbadressekommunikation where typ = 4 group by #adresse) as home on gbadresse.id = home.#adresse 
join gbauftrag on gbauftrag.id=gbrechnung.#auftrag 
{userDatenJoin}
{buchungsdatomJoin}
join gbauftragsart on gbauftragsart.id=gbauftrag.#auftragsart 
left join gbabgabeart on gbabgabeart.id=gbauftragsart.#abgabeart 
left join gbrechnung rparent on rparent.Nummer = -gbrechnung.Nummer and gbrechnung.Nummer<0 
left join gbvorgang vparent on vparent.ID = rparent.#Vorgang 
where #Buchungsart%100 in (1,2,3,4) and Betrag<>0 and GBBuchung.Datum<'{stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)}' {(firma >= 0 ? "and gbrechnung.#Firma=" + firma : "")} 
AND GBBuchung.buchen=1
{vorgangsartCondition}
order by gbrechnung.nummer,#Buchungsart%100";
            return query;
        }

        public int GetAbgabeart(string abgabeartId)
        {
            var command = connector.CreateCommand(@"
Select Nummer 
from GBAbgabeart 
where ID = ?;");
            // OleDb binds the ? placeholder by position, so the name given here is not used. A
            // null ID becomes DBNull and matches no row.
            command.Parameters.AddWithValue("@ID", (object)abgabeartId ?? DBNull.Value);
            var abgabeart = command.ExecuteScalar();

            // No row gives null and a NULL Nummer gives DBNull; both end as 0, since
            // Convert.ToInt32 returns 0 for null.
            return Convert.IsDBNull(abgabeart) ? 0 : Convert.ToInt32(abgabeart);
        }

        public string GetKundenNummer(int adressId)
        {
            var query = $@"
Select Kundennummer 
from GBAdresse
where ID = {adressId};";

            return connector.ExecuteScalar<string>(query);
        }

        public bool ExistInfomaDoppikNr()
        {
            return connector.ExecuteScalar<int>("Select Count(*) from GBParameter where Name = 'InfomaDoppikNr'") > 0;
        }

        public object GetInfomaDoppikNr()
        {
            return connector.ExecuteScalar<object>("Select Wert from GBParameter where Name='InfomaDoppikNr'");
        }

        public void InsertDefaultInfomaDoppikNr()
        {
            // Update only changes an existing row, so the InfomaDoppikNr row has to exist before
            // the first update. Wert is stored as text, starting at '1'.
            connector.ExecuteNonQuery("Insert into GBParameter(Name,Wert) values ('InfomaDoppikNr','1')");
        }

        public void UpdateInfomaDoppikNr(int value)
        {
            connector.ExecuteNonQuery("Update GBParameter Set Wert = '" + value + "' where Name = 'InfomaDoppikNr'");
        }
    }
}
