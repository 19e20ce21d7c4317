/*
 * Deletes process rows (GBVorgang) and the records that depend on them, using the set-based Update
 * and Delete extensions from Z.EntityFramework.Plus, so no entities are loaded. The two public
 * Delete overloads pick the processes by order or by address and pass them to DeleteVorgänge.
 * DeleteVorgänge first clears links from rows that are kept and then deletes the dependents before
 * the processes themselves.
 */
using VELVORA.GEObüro.Domain;
using System.Linq;
using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL
{
    public class Vorgänge
    {
        private readonly GEObueroModel model;
        public Vorgänge(GEObueroModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Joins the orders to their processes through C_Auftrag. With vorgangsartId null, every
        /// process of those orders is taken; otherwise only processes of that type are taken.
        /// </summary>
        public void Delete(IQueryable<GBAuftrag> aufträge, int userId, int? vorgangsartId = default)
        {

            var vorgänge = aufträge
                .Join(model.GBVorgang, auftrag => (int?)auftrag.ID, vorgang => vorgang.C_Auftrag, (auftrag, vorgang) => new { auftrag, vorgang })
                .Where(h => !vorgangsartId.HasValue || h.vorgang.C_Vorgangsart == vorgangsartId.Value)
                .Select(h => h.vorgang);
            DeleteVorgänge(vorgänge, userId);
        }

        /// <summary>
        /// With nurVorgängeOhneAuftrag true, only processes without an order are selected. Selected
        /// processes without an order are deleted, while those tied to an order are kept and only
        /// lose their address link.
        /// </summary>
        public void Delete(IQueryable<GBAdresse> adressen, bool nurVorgängeOhneAuftrag, int userId)
        {
            var vorgänge = adressen
                .Join(model.GBVorgang, adresse => (int?)adresse.ID, vorgang => vorgang.C_Adresse, (adresse, vorgang) => new { adresse, vorgang })
                .Where(h => !nurVorgängeOhneAuftrag || !h.vorgang.C_Auftrag.HasValue)
                .Select(h => h.vorgang);
            DeleteVorgänge(vorgänge.Where(vorgang => !vorgang.C_Auftrag.HasValue), userId);
            UnreferVorgängeFromAdresse(vorgänge.Where(vorgang => vorgang.C_Auftrag.HasValue));
        }

        private void UnreferVorgängeFromAdresse(IQueryable<GBVorgang> vorgänge)
        {
            // Runs a single UPDATE that sets C_Adresse to null on every matched process.
            vorgänge.Update(vorgang => new GBVorgang() { C_Adresse = null });
        }

        private void UpdateTerminRefernzen(IQueryable<GBVorgang> vorgänge)
        {
            // Appointments pointing at these processes are detached by setting C_Vorgang to null
            // rather than being deleted.
            vorgänge
                .Join(model.GBTermin, vorgang => (int?)vorgang.ID, termin => termin.C_Vorgang, (vorgang, termin) => termin)
                .Update(t => new GBTermin() { C_Vorgang = null });
        }

        private void UpdateVorgangReferenzen(IQueryable<GBVorgang> vorgänge)
        {
            // Child processes whose C_Vorgang_übergeordnet points at one of these processes are
            // detached, not deleted.
            vorgänge
                .Join(model.GBVorgang, vorgang => (int?)vorgang.ID, vorgang1 => vorgang1.C_Vorgang_übergeordnet, (vorgang, vorgang1) => vorgang1)
                .Update(t => new GBVorgang() { C_Vorgang_übergeordnet = null });
        }

        public void DeleteVorgänge(IQueryable<GBVorgang> vorgänge, int userId)
        {
            // Each query here is only composed. It runs when Update or Delete is called and is
            // evaluated against the rows that still exist at that moment.
            var angebote = vorgänge.Join(model.GBAngebot, vorgang => vorgang.ID, angebot => angebot.C_Vorgang, (vorgang, angebot) => angebot);
            var rechnungen = vorgänge.Join(model.GBRechnung, vorgang => vorgang.ID, rechnung => rechnung.C_Vorgang, (vorgang, rechnung) => rechnung);
            // Selects the other invoices whose C_Rechnung_angerechnet_in points at one of the
            // invoices being deleted.
            var angerechneteRechnung = rechnungen.Join(model.GBRechnung, angerechnetInRechnung => angerechnetInRechnung.ID, rechnung => rechnung.C_Rechnung_angerechnet_in, (angerechnetInRechnung, rechnung) => rechnung);
            var eingangsrechnungen = vorgänge.Join(model.GBEingangsrechnung, vorgang => (int?)vorgang.ID, eingangsrechnung => eingangsrechnung.C_Vorgang, (vorgang, eingangsrechnung) => eingangsrechnung);
            // Print-list entries that share a process's C_Dokument are deleted outright.
            var drucklistenMitEingebettetemVorgang = vorgänge.Join(model.GBDruckliste, vorgang => vorgang.C_Dokument, drucklisteItem => drucklisteItem.C_Dokument, (vorgang, drucklisteItem) => drucklisteItem);
            var buchungenRechnung = rechnungen.Join(model.GBBuchung, rechnung => rechnung.ID, buchung => buchung.C_Rechnung, (rechnung, buchung) => buchung);
            var buchungenEingangsrechnung = eingangsrechnungen.Join(model.GBBuchung, rechnungE => rechnungE.ID, buchung => buchung.C_Eingangsrechnung, (rechnungE, buchung) => buchung);
            var neko = model.GBNebenkosten.Join(vorgänge, neko => neko.C_Vorgang, vorgang => vorgang.ID, (neko, vorgang) => neko);

            UpdateVorgangReferenzen(vorgänge);
            UpdateTerminRefernzen(vorgänge);
            neko.Update(o => new GBNebenkosten() { C_Vorgang = null });

            // Those invoices are kept and only lose the link to the invoice they were credited
            // into.
            angerechneteRechnung.Update(o => new GBRechnung() { C_Rechnung_angerechnet_in = null });
            // Bookings are deleted before their invoices and incoming invoices, and those are
            // deleted before the processes. This way each delete runs while the rows it joins
            // through still exist. Deleting rechnungen first would leave buchungenRechnung
            // matching nothing.
            drucklistenMitEingebettetemVorgang.Delete();
            buchungenRechnung.Delete();
            buchungenEingangsrechnung.Delete();
            angebote.Delete();
            rechnungen.Delete();
            eingangsrechnungen.Delete();
            vorgänge.Delete();
        }
    }
}
