/*
 * Deletes Vorgang rows and their dependent records as batch SQL statements via
 * Z.EntityFramework.Plus, without loading entities into the context. Both public Delete overloads
 * turn their input (Aufträge or Adressen) into a Vorgang query and pass it to DeleteVorgänge.
 * DeleteVorgänge first clears references to the Vorgänge or deletes rows that depend on them, and
 * deletes the Vorgänge last. All queries are deferred and built from the same vorgänge query, so
 * each batch call re-evaluates its joins against the rows still in the database at that moment.
 */
using Autofac.Core;
using VELVORA.GEObüro.Domain;
using System.Linq;
using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL
{
    public class Vorgänge
    {
        /// <summary>
        /// Shared context whose sets are joined into every query; the batch updates and deletes are
        /// sent to the database it points to.
        /// </summary>
        private readonly GEObueroModel model;

        public Vorgänge(GEObueroModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Removes the Vorgänge of the given Aufträge; with vorgangsartId = 3 only Vorgänge of
        /// Vorgangsart 3 are affected, with null every Vorgang of those Aufträge.
        /// </summary>
        public void Delete(
            IQueryable<GBAuftrag> aufträge,
            int userId,
            int? vorgangsartId = null)
        {
            IQueryable<GBVorgang> vorgänge =
                from auftrag in aufträge
                join vorgang in model.GBVorgang on auftrag.ID equals vorgang.C_Auftrag
                where (!vorgangsartId.HasValue || vorgang.C_Vorgangsart == vorgangsartId.Value)
                select vorgang;

            DeleteVorgänge(vorgänge, userId);
        }

        /// <summary>
        /// Handles the Vorgänge of the given Adressen: those without an Auftrag are deleted, and
        /// those with one are kept but detached from the Adresse.
        /// </summary>
        public void Delete(IQueryable<GBAdresse> adressen, bool nurVorgängeOhneAuftrag, int userId)
        {
            IQueryable<GBVorgang> vorgänge =
                from adresse in adressen
                join vorgang in model.GBVorgang on adresse.ID equals vorgang.C_Adresse
                where (!nurVorgängeOhneAuftrag || !vorgang.C_Auftrag.HasValue)
                select vorgang;

            // When nurVorgängeOhneAuftrag is true, the base query already holds only Vorgänge
            // without an Auftrag, so the detach step below matches no rows.
            DeleteVorgänge(vorgänge.Where(vorgang => !vorgang.C_Auftrag.HasValue), userId);

            // Referenz zum Adressat unterbrechen, falls der Vorgang zu einem Auftrag gehört
            // Scheint notwendig, da sonst die Delete des Adressaten auf einem Foreign-Key-Fehler scheitert
            UnreferVorgängeFromAdresse(vorgänge.Where(vorgang => vorgang.C_Auftrag.HasValue));
        }

        /// <summary>
        /// Sets C_Adresse to null in one UPDATE statement; the Vorgang rows stay in place.
        /// </summary>
        private void UnreferVorgängeFromAdresse(IQueryable<GBVorgang> vorgänge)
        {
            // Update vorgänge using Z.EntityFramework.Plus
            vorgänge.Update(vorgang => new GBVorgang() { C_Adresse = null });
        }

        /// <summary>
        /// Nulls C_Vorgang on every Termin that points to one of the Vorgänge, so the Termine
        /// survive the deletion.
        /// </summary>
        private void UpdateTerminRefernzen(IQueryable<GBVorgang> vorgänge)
        {
            // Update termine using Z.EntityFramework.Plus
            vorgänge
                .Join(model.GBTermin, vorgang => vorgang.ID, termin => termin.C_Vorgang, (vorgang, termin) => termin)
                .Update(
                    t => new GBTermin()
                    {
                        C_Vorgang = null
                    }
                );
        }

        /// <summary>
        /// Nulls C_Vorgang_übergeordnet on child Vorgänge whose parent is in the set, so deleting
        /// the parent is not blocked by its children.
        /// </summary>
        private void UpdateVorgangReferenzen(IQueryable<GBVorgang> vorgänge)
        {
            // Update vorgänge using Z.EntityFramework.Plus
            vorgänge
                .Join(model.GBVorgang, vorgang => vorgang.ID, vorgang1 => vorgang1.C_Vorgang_übergeordnet, (vorgang, vorgang1) => vorgang1)
                .Update(
                    t => new GBVorgang()
                    {
                        C_Vorgang_übergeordnet = null
                    }
                );
        }

        public void DeleteVorgänge(IQueryable<GBVorgang> vorgänge, int userId)
        {
            IQueryable<GBAngebot> angebote =
                from vorgang in vorgänge
                join angebot in model.GBAngebot on vorgang.ID equals angebot.C_Vorgang
                select angebot;

            IQueryable<GBRechnung> rechnungen =
                from vorgang in vorgänge
                join rechnung in model.GBRechnung on vorgang.ID equals rechnung.C_Vorgang
                select rechnung;

            // Rechnungen that were credited into one of the Rechnungen being deleted; these are
            // kept, and only their link is cleared below.
            IQueryable<GBRechnung> angerechneteRechnungenComplete =
                from angerechnetInRechnung in rechnungen
                join rechnung in model.GBRechnung
                    on angerechnetInRechnung.ID equals rechnung.C_Rechnung_angerechnet_in
                select rechnung;

            IQueryable<GBEingangsrechnung> eingangsrechnungen =
                from vorgang in vorgänge
                join eingangsrechnung in model.GBEingangsrechnung on vorgang.ID equals eingangsrechnung.C_Vorgang
                select eingangsrechnung;

            // Druckliste entries are matched through the shared C_Dokument, not through the
            // Vorgang ID.
            IQueryable<GBDruckliste> lv =
                from vorgang in vorgänge
                join drucklisteItem in model.GBDruckliste on vorgang.C_Dokument equals drucklisteItem.C_Dokument
                select drucklisteItem;

            // Built on the rechnungen query, so it must run before rechnungen.Delete; afterwards
            // the join would find nothing.
            IQueryable<GBBuchung> buchungenR =
                from rechnung in rechnungen
                join buchung in model.GBBuchung on rechnung.ID equals buchung.C_Rechnung
                select buchung;

            IQueryable<GBBuchung> buchungenE =
                from rechnungE in eingangsrechnungen
                join buchung in model.GBBuchung on rechnungE.ID equals buchung.C_Eingangsrechnung
                select buchung;

            IQueryable<GBNebenkosten> nebenkosten =
                from neko in model.GBNebenkosten
                join vorgang in vorgänge on neko.C_Vorgang equals vorgang.ID
                select neko;

            // Detach related rows first, then delete dependents (Buchungen before Rechnungen and
            // Eingangsrechnungen), and delete the Vorgänge last, since every other query joins
            // against them.
            UpdateVorgangReferenzen(vorgänge);
            UpdateTerminRefernzen(vorgänge);

            nebenkosten.Update(o => new GBNebenkosten { C_Vorgang = null });
            angerechneteRechnungenComplete.Update(o => new GBRechnung { C_Rechnung_angerechnet_in = null });
            // Each call issues its own DELETE statement immediately; nothing here wraps them in
            // one transaction.
            lv.Delete();
            buchungenR.Delete();
            buchungenE.Delete();
            angebote.Delete();
            rechnungen.Delete();
            eingangsrechnungen.Delete();
            vorgänge.Delete();
        }
    }
}
