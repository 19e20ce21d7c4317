/*
 * Builds SQL that sums posted bookings per invoice and VAT rate, leaving out types whose value
 * modulo 100 is 3. It joins address, title, country, order, order user data and an account
 * supplying the Finanzposition. The settings decide whether bookings are also split by account,
 * and which Vorgangsart supplies vn_datum.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System;

namespace VELVORA.GEObüro.Data.SFibu
{

    public class KirpData : SFibuData
    {
        private readonly IKIRPEinstellungen kirp;

        public KirpData(IDbConnector connector, IKIRPEinstellungen kirp) : base(connector)
        {
            this.kirp = kirp;
        }

        protected override string GetQuery(int firma, DateTime stichTag)
        {
            // Only with Kontierung Schnittstelle and not Kameral are the sums also grouped by
            // #konto, with gbkonto taken from the booking; otherwise gbkonto is the address's
            // account. Either way, only accounts whose name contains a slash join. Finanzposition
            // falls back to the order type's value.
            bool kontierungAufBuchung = kirp.Kontierung == DoppikKontierung.Schnittstelle && !kirp.Kameral;
            // vn_datum is the earliest date of the order's Vorgang of the configured
            // Veränderungsnachweis kind. With none configured, -1 is compared and the left join
            // still keeps every invoice. Ust is an empty money column.
            string query =
                    "select GBRechnung.Nummer,GBRechnung.#Auftrag,GBRechnung.Buchungszeichen,gbbuchung.*,cast(null as money) Ust, "
                    + "gbvorgang.Datum,gbvorgang.Frist,vn_vorgang.datum as vn_datum, gbadresse.*,gbadresse.#konto as debitorenkonto, gbtitel.name Titel,gbland.SAPid Land,"
                    + "isnull(gbkonto.name,gbauftragsart.finanzposition) Finanzposition, gbauftraguserdaten.*,storno.Nummer StornoNummer "
                    + "from gbrechnung left join gbrechnung storno ON storno.ID=gbrechnung.#Rechnung#storniert "
                    + "join (select #Rechnung,ustSatz,sum(Betrag) Betrag " + (kontierungAufBuchung ? ",#konto " : "") + "from GBBuchung "
                    + "where Betrag<>0 and Buchen=1 and #Buchungsart>0 and #Buchungsart%100 <> 3 and Datum<'" + stichTag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "' "
                    + "group by #Rechnung,ustSatz" + (kontierungAufBuchung ? ",#konto " : "") + ") gbbuchung on gbrechnung.id=gbbuchung.#rechnung "
                    + "join gbvorgang on gbvorgang.id=gbrechnung.#vorgang "
                    + "join gbadresse on gbadresse.id=gbvorgang.#adresse "
                    + "left join gbkonto on " + (kontierungAufBuchung ? "gbkonto.id = gbbuchung.#konto" : "gbkonto.id = gbadresse.#konto") + " and gbkonto.name like '%/%' "
                    + "left join gbkonto debitorenkonto on gbadresse.#konto = debitorenkonto.id "
                    + "join gbauftrag on gbauftrag.id=gbrechnung.#auftrag "
                    + "join gbauftragsart on gbauftragsart.id=gbauftrag.#auftragsart "
                    + "left join gbtitel on gbtitel.id=#titel "
                    + "left join GBLand on GBLand.id=#Land "
                    + "left join gbauftraguserdaten on gbrechnung.#auftrag=gbauftraguserdaten._#auftrag "
                    + "left join (select #Auftrag, #Vorgangsart, min(datum) as datum from gbvorgang group by #vorgangsart,#auftrag) as vn_vorgang " 
                    + " on vn_vorgang.#Vorgangsart = " + (kirp.VeränderungsnachweisDef == null ? -1 : kirp.VeränderungsnachweisDef.ID)
                    + " and vn_vorgang.#Auftrag = gbauftrag.id ";

            // The outer query has no other WHERE clause, so the company filter starts one itself.
            // abs() then sorts -12 beside 12.
            if (firma >= 0)
            {
                query += "where gbrechnung.#Firma=" + firma + " ";
            }
            query += "order by abs(gbrechnung.nummer),gbvorgang.Datum";

            return query;
        }
    }
}
