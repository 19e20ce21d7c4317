/*
 * RechnungsAuswahl is a flat, editable row describing one invoice for selection and sending.
 * RechnungsAuswahlRepository fills a list of such rows for an order and all its nested sub-orders,
 * read through the Entity Framework context. The order tree is walked depth-first, with the parent
 * before its children. Each row takes the payer address and document from the invoice's process,
 * the fee from summed bookings, and the enaio id from a raw SQL lookup.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.BwEnaioREST.Json.BwPortal;
using VELVORA.GEObüro.Domain;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace VELVORA.GEObüro.BwPortal
{
    public class RechnungsAuswahl : IRechnungsAuswahl
    {
        /// <summary>
        /// Starts false; the controller sends only rows where it is true.
        /// </summary>
        public bool Auswahl { get; set; }

        public int RechnungId { get; set; }
        public int AuftragId { get; set; }
        public int AdresseId { get; set; }

        public long Rechnungsnummer { get; set; }
        public string Buchungszeichen { get; set; }

        /// <summary>
        /// Null when the order has no BwEnaioAuftrag row.
        /// </summary>
        public int? EnaioId { get; set; }

        /// <summary>
        /// Null when the invoice has no process or the process has no document.
        /// </summary>
        public int? DokumentId { get; set; }

        public string Firma { get; set; }
        public string Familienname { get; set; }
        public string Vorname { get; set; }
        public string Strasse { get; set; }
        public string Hausnummer { get; set; }
        public string Postleitzahl { get; set; }
        public string Ort { get; set; }

        public decimal Gebuehr { get; set; }

    }

    public class RechnungsAuswahlRepository
    {
        /// <summary>
        /// The same list instance is cleared and refilled by each LoadFor.
        /// </summary>
        public List<IRechnungsAuswahl> RechnungsAuswahlen { get; private set; } = new List<IRechnungsAuswahl>();

        private readonly GEObueroModel context;

        public RechnungsAuswahlRepository(GEObueroModel context)
        {
            this.context = context;
        }

        /// <summary>
        /// Offers every invoice of the order and of its sections, with the payer's address from the
        /// invoice's process and the fee from its bookings.
        /// </summary>
        public void LoadFor(int auftragId)
        {
            // Cleared before the lookup so an unknown order id yields an empty list, not stale
            // rows.
            RechnungsAuswahlen.Clear();
            var auftrag = context.GBAuftrag.Find(auftragId);
            if (auftrag == null)
            {
                return;
            }

            // Pre-order walk: for order A with children B (child C) and D, invoices are gathered
            // in the order A, B, C, D.
            foreach (var teilauftrag in SelectRecursive(new[] { auftrag }, a => a.GBAuftrag1))
            {
                foreach (var rechnung in teilauftrag.GBRechnung)
                {
                    var vorgang = rechnung.GBVorgang;
                    var adresse = vorgang?.GBAdresse;
                    RechnungsAuswahlen.Add(new RechnungsAuswahl
                    {
                        RechnungId = rechnung.ID,
                        AuftragId = teilauftrag.ID,
                        AdresseId = vorgang?.C_Adresse ?? 0,
                        Rechnungsnummer = rechnung.Nummer,
                        Buchungszeichen = rechnung.Buchungszeichen,
                        EnaioId = GetEnaioIdForAuftrag(teilauftrag.ID),
                        DokumentId = vorgang?.C_Dokument,
                        Firma = adresse?.Firma,
                        Familienname = adresse?.Nachname,
                        Vorname = adresse?.Vorname,
                        Strasse = adresse?.Strasse,
                        Hausnummer = adresse?.Hausnr,
                        Postleitzahl = adresse?.PLZ,
                        Ort = adresse?.Ort,
                        Gebuehr = GetGebührForRechnung(rechnung.ID),
                    });
                }
            }
        }

        private decimal GetGebührForRechnung(int rechnungId)
        {
            // Only bookings with C_Buchungsart above 0 count; the cast to decimal? lets Sum return
            // null for no bookings, which becomes 0. Example: amounts 100 (type 1), 19 (type 2),
            // -50 (type 0) give 119.
            return context.GBBuchung.Where(buchung => buchung.C_Rechnung == rechnungId && buchung.C_Buchungsart > 0).Select(buchung => (decimal?)buchung.Betrag).Sum() ?? 0m;
        }

        private int? GetEnaioIdForAuftrag(int auftragId)
        {
            // Parameterized lookup; FirstOrDefault gives null when the order has no row.
            return context.Database.SqlQuery<int?>("Select BwEnaioId FROM BwEnaioAuftrag where [#Auftrag] = @AuftragId", new System.Data.SqlClient.SqlParameter("@AuftragId", auftragId) ).FirstOrDefault();
        }

        /// <summary>
        /// Lazy and depth-first; the selector must return a non-null sequence, since a null one
        /// throws in the nested foreach.
        /// </summary>
        public IEnumerable<T> SelectRecursive<T>( IEnumerable<T> source, Func<T, IEnumerable<T>> selector)
        {
            foreach (var item in source)
            {
                yield return item;

                var children = selector(item);
                foreach (var child in (SelectRecursive(children, selector)))
                {
                    yield return child;
                }

            }
        }

    }


}
