/*
 * Reads incoming-invoice bookings dated before Bis, turns each row into a Buchung and hands it to
 * the writer. onlyZahlungen selects payment bookings (Buchungsart -1) or all other bookings.
 * FibuVerfahren decides which account is joined as Gegenkonto, and an optional firm filter narrows
 * the rows. SetBuchungenGebucht then clears the buchen flag on the rows matching the same filter.
 */
using System;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.IO.Buchungen
{
    internal class EingangsRechnungsBuchungen : IRechnungsBuchungen
    {
        private readonly IAdressDataManager adressDataManager;
        private readonly DateTime bis;
        private readonly IDbConnector connector;
        private readonly bool onlyZahlungen;
        private readonly IBuchungsExportParameter parameter;

        public EingangsRechnungsBuchungen(DateTime bis, bool onlyZahlungen, IBuchungsExportParameter parameter, IDbConnector connector,
            IAdressDataManager adressDataManager)
        {
            this.adressDataManager = adressDataManager;
            this.connector = connector;
            this.parameter = parameter;
            this.onlyZahlungen = onlyZahlungen;
            this.bis = bis;
        }

        /// <summary>
        /// Einnahmen-Überschuss uses the booking's own Gegenkonto, and every other method uses the
        /// creditor account.
        /// </summary>
        private string GegenkontoJoin => parameter.FibuVerfahren == FibuVerfahren.EinnahmenÜberschuss ? "GBBuchung.#Konto#Gegenkonto=gegenkonto.ID" : "#Konto#Kreditor=gegenkonto.ID";

        public string GetSelect()
        {
            // The amount is negated. The address text combines the booking text, firm or person,
            // postcode and town. A cost centre on the booking wins over the invoice's, and the
            // invoice date becomes the Leistungsdatum.
            return @"
select -Betrag Betrag, GBBuchung.Datum, GBBuchung.Belegnr, gegenkonto.Kontonummer as Gegenkonto, Konto.Kontonummer
	,  USTSatz, GBBuchung.Rechnungsnr
	, isnull(Buchungstext+' ','')+" + adressDataManager.FirmaOderPersonOhneLF + @"+isnull(', '+GBAdresse.Plz+' '+GBAdresse.Ort,'') Adresse
	, ISNULL(buchungKost.Nummer, GBKostenstelle.Nummer) as Kostenstelle
	, #Eingangsrechnung  
	, StornoRechnung.Nummer storniert
	, konto.[BU_Schlüssel_ausgeben]
	, CAST(ISNULL(gegenkonto.[BU_Schlüssel_ausgeben],0) AS BIT) as [BU_Schlüssel_ausgeben_Gegenkonto]
	, r.Datum Leistungsdatum
from GBBuchung 
join GBKonto konto on #Konto=konto.ID 
left join GBRechnung StornoRechnung ON StornoRechnung.ID=#Rechnung#storniert
join GBEingangsrechnung r on #Eingangsrechnung=r.ID 
left join GBKostenstelle on GBKostenstelle.ID = r.#Kostenstelle 
left join GBKostenstelle buchungKost on buchungKost.ID = gbbuchung.#Kostenstelle 
join GBAdresse on #Adresse=GBAdresse.ID 
join GBKonto gegenkonto on " + GegenkontoJoin + @"
" + GetWhere();
        }

        public string GetWhere()
        {
            // Bis is formatted as yyyyMMdd with the invariant culture. The strict "<" excludes the
            // Bis day itself.
            var result = string.Format("where #Eingangsrechnung is not null and buchen=1 and GBBuchung.Datum<'{0}'", bis.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));
            result += onlyZahlungen ? " and #Buchungsart = -1" : " and #Buchungsart <> -1";

            if (parameter.FirmaId.HasValue)
            {
                result += " and GBBuchung.#Firma=" + parameter.FirmaId;
            }

            return result;
        }

        public void Process(IExportWriter writer)
        {
            ExportEingangsrechnungen(writer);
        }

        private void ExportEingangsrechnungen(IExportWriter writer)
        {
            DataTable dt = new DataTable();

            var cmd = GetSelect() + " order by GBBuchung.Belegnr,GBBuchung.ID";

            using (OleDbDataAdapter da = connector.CreateDataAdapter(cmd))
            {
                da.Fill(dt);
            }

            foreach (DataRow row in dt.Rows)
            {
                var buchung = new Buchung(row, true);

                // Accounts are swapped only for negative amounts, and only when KontenTauschen is
                // set.
                var withSwap = parameter.KontenTauschen && buchung.Betrag < 0;

                // The whole table is passed along with each booking, and DatevWriter uses it for
                // the header.
                writer.Write(buchung, dt, withSwap);
            }
        }

        /// <summary>
        /// Uses the same joins and filter as the export, so exactly the exported rows are marked booked.
        /// </summary>
        public void SetBuchungenGebucht()
        {
            // The left joins of the select are left out because they do not restrict rows. Rows
            // set to buchen=0 no longer match GetWhere, so a repeated export skips them.
            string ds = "update GBBuchung set buchen=0 from GBBuchung join GBKonto konto on #Konto=konto.ID join GBEingangsrechnung r on #Eingangsrechnung=r.ID join GBAdresse on #Adresse=GBAdresse.ID join GBKonto gegenkonto on " + GegenkontoJoin + " " + GetWhere();
            connector.ExecuteNonQuery(ds);
        }
    }
}
