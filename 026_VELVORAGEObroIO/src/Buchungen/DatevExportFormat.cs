/*
 * Turns one booking into a single DATEV booking-batch line. The base class first adjusts the
 * booking in place (amount, VAT rate, accounts). ToString then pads the account numbers, sets Soll
 * or Haben from the sign of the amount, and fills the document fields and the BU key. Which fields
 * and which key it uses depends on whether the booking is a GB booking. Depending on the export
 * type, the second document field may then be overwritten with a cancelled or cancelling invoice
 * number read from the database. The finished DatevBuchungsstapel record is serialized through its
 * registered type converter.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.IO.SFibuExport;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class DatevExportFormat : DefaultBuchungsExportFormat
    {
        /// <summary>
        /// Used for the cost-centre lookup of cancellations and for finding the cancelling invoice
        /// number.
        /// </summary>
        private readonly IDbConnector connector;
        private readonly ILeistungsdatumProvider leistungsdatumProvider;

        /// <summary>
        /// GetDatevBuSchlüssel uses this key set only while the service date lies inside its
        /// validity window; every other date uses the set below.
        /// </summary>
        private IDatevBuSchlüssel datevBuSchlüssel_ab_1_7_2020 = new DatevBuSchlüssel_ab_1_7_2020();
        private IDatevBuSchlüssel datevBuSchlüssel = new DatevBuSchlüssel();

        public DatevExportFormat(IBuchungsExportParameter parameter, IDbConnector connector, ILeistungsdatumProvider leistungsdatumProvider)
            : base(parameter)
        {
            this.leistungsdatumProvider = leistungsdatumProvider;
            this.connector = connector;
        }

        /// <summary>
        /// Pads with leading zeros to Kontonummernlänge when that option has a value. For example,
        /// a length of 6 and account 1200 give "001200". A number that is already long enough, or
        /// an option without a value, leaves the text unchanged.
        /// </summary>
        public string FormatKonto(int kontonummer)
        {
            var result = kontonummer.ToString();
            var anzNulls = parameter.DatevOptions.Kontonummernlänge.GetValueOrDefault() - result.Length;

            if (parameter.DatevOptions.Kontonummernlänge.HasValue && anzNulls > 0)
            {
                result = new string('0', anzNulls) + result;
            }

            return result;
        }

        protected override string ToString(IBuchung buchung, bool bruttoBuchungen)
        {
            // The base call changes the booking (gross amount or zero VAT, account offset,
            // renumbering) and returns null. It must run before any booking field is read here.
            base.ToString(buchung, bruttoBuchungen);

            // Falls back to the date derived from the invoice, so the BU key selection always has
            // a date even when no Leistungsdatum is written out.
            var leistungsDatum = buchung.Leistungsdatum ?? leistungsdatumProvider.GetDateFrom(null, buchung.RechnungsId);

            // Negative amounts are marked H, and zero or positive amounts S. The public ToString
            // filters out zero amounts before they reach this method.
            var d = new DatevBuchungsstapel(buchung.Betrag, FormatKonto(buchung.Konto), FormatKonto(buchung.Gegenkonto), buchung.Datum)
                        {
                            SollHabenKennzeichen =
                                buchung.Betrag < 0 ?
                                DatevBuchungsstapel.Kennzeichen.H :
                                DatevBuchungsstapel.Kennzeichen.S
                        };

            // The service date is written only when both the export option and the booking's own
            // flag allow it.
            d.Leistungsdatum = parameter.DatevOptions.DatevLeistungsdatumAusgeben && buchung.LeistungsdatumAusgeben
                ? leistungsDatum
                : (DateTime?) null;

            var ds = d;
            
            int ustSatz = (int)buchung.UstSatz;
            // A booking that carries the number of the invoice it cancels counts as a
            // cancellation, which selects the cancellation variant of the BU key.
            var storniert = buchung.StornierteRechnungsNummer.HasValue;

            var datevBuSchlüssel = GetDatevBuSchlüssel(leistungsDatum);

            // GB bookings put the invoice number into Belegfeld1 and use the outgoing-invoice key.
            // All other bookings use Belegnr, an optional Belegfeld2 and the incoming-invoice key.
            if (buchung.IsGBBuchung)
            {
                // RechnungsBuchung ==> Feld1
                if (buchung.Rechnungsnr.Length > 0)
                    ds.Belegfeld1 = GetRechnr(buchung);

                if (buchung.BuSchlüsselAusgebenAktiv())
                    ds.BUSchlüssel = datevBuSchlüssel.GetSchlüsselForAusgangsRechnung(storniert, ustSatz);
            }
            else
            {
                // A document number of "0" is treated like an empty one and left out.
                if (!string.IsNullOrEmpty(buchung.Belegnr) && buchung.Belegnr != "0")
                    ds.Belegfeld1 = buchung.Belegnr;

                if (parameter.DatevOptions.Feld12PrintRechnungsnummerText)
                    ds.Belegfeld2 = buchung.Rechnungsnr.Length > 0 ? GetRechnr(buchung) : buchung.Text;

                if (buchung.BuSchlüsselAusgebenAktiv())
                    ds.BUSchlüssel = datevBuSchlüssel.GetSchlüsselForEingangsRechnung(storniert, ustSatz);
            }

            // Bei Storno-Export alle Buchungen in Belegfeld2 die Stornonr tun (nur RechnungsBuchngen)
            if (parameter.ExportArt == ExportArt.Rechnungen && parameter.DatevOptions.DatevOriginalrechnungsnummerStorno)
            {
                // This block and the next run after the branch above, so they overwrite any
                // Belegfeld2 set there. ExportArt decides which of the two can apply.
                ds.Belegfeld2 = GetStornierteRechnr(buchung);
            }

            if (parameter.ExportArt == ExportArt.Kontoauszüge && parameter.DatevOptions.DatevStornierungsnummerInBelegfeld2Ausgeben)
            {
                ds.Belegfeld2 = GetStornierungsnummer(buchung);
            }

            // For a cancellation, the query joins the cancellation invoice to the invoice it
            // cancels and takes that invoice's cost-centre number. Otherwise the booking's own
            // cost centre is used.
            var kostenStelle = buchung.StornierteRechnungsNummer == null ?
                buchung.Kostenstelle :
                connector.ExecuteScalar<int?>(
                    $@"
select GBKostenstelle.Nummer
  from GBRechnung stornoRechnung 
  join GBRechnung rechnung on stornoRechnung.#Rechnung#storniert = rechnung.ID
  join GBKostenstelle on GBKostenstelle.ID = rechnung.#Kostenstelle
  where stornoRechnung.ID = {buchung.RechnungsId}");

            // A null result, meaning no cost centre was found, leaves KOST1 unset.
            if (kostenStelle is int)
            {
                ds.KOST1 = kostenStelle.ToString();
            }

            if (!string.IsNullOrEmpty(buchung.Text))
            {
                ds.Buchungstext = buchung.Text;
            }

            return
                TypeDescriptor.GetConverter(ds).ConvertToString(ds);
        }

        /// <summary>
        /// The lower bound is inclusive and the upper bound, the GültigAb of the default key set,
        /// is exclusive.
        /// </summary>
        private IDatevBuSchlüssel GetDatevBuSchlüssel(DateTime leistungsDatum)
        {
            if (leistungsDatum >= DatevBuSchlüssel_ab_1_7_2020.GültigAb && leistungsDatum < DatevBuSchlüssel.GültigAb)
                return this.datevBuSchlüssel_ab_1_7_2020;

            return this.datevBuSchlüssel;
        }

        /// <summary>
        /// Strips one leading minus, so "-4711" becomes "4711".
        /// </summary>
        private static string GetRechnr(IBuchung buchung)
        {
            var result = buchung.Rechnungsnr;
            if (result.StartsWith("-"))
            {
                result = result.Substring(1);
            }
            return result;
        }

        /// <summary>
        /// Returns an empty string when no invoice refers to this one as cancelled.
        /// </summary>
        private string GetStornierungsnummer(IBuchung buchung)
        {
            var result = GetStornierungsnummer(buchung.RechnungsId);

            if (!result.HasValue)
            {
                return string.Empty;
            }

            return result.Value.ToString();
        }

        private int? GetStornierungsnummer(int rechnungsId)
        {
            var cmd = $@"
select GBRechnung.Nummer
from GBRechnung
where GBRechnung.#Rechnung#storniert = {rechnungsId}";

            return connector.ExecuteScalar<int?>(cmd);
        }

        /// <summary>
        /// Returns the cancelled invoice number without its leading minus, or null when there is
        /// none. For a swapped booking whose invoice has a cancelling invoice, that invoice's
        /// number is returned instead.
        /// </summary>
        private string GetStornierteRechnr(IBuchung buchung)
        {
            string stornierteRechnr = null;

            if (buchung.StornierteRechnungsNummer != null)
            {
                stornierteRechnr = Convert.ToString(buchung.StornierteRechnungsNummer);
            }

            if (stornierteRechnr != null && stornierteRechnr.StartsWith("-"))
            {
                stornierteRechnr = stornierteRechnr.Substring(1);
            }

            var stornierungsnummer = GetStornierungsnummer(buchung.RechnungsId);

            if (stornierungsnummer.HasValue && buchung.IsSwapped)
            {
                return stornierungsnummer.ToString();
            }

            return stornierteRechnr;
        }
    }
}
