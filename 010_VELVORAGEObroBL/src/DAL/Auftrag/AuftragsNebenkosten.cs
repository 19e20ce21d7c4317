/*
 * Deletes the GBNebenkosten rows of a set of orders after first deleting, or unlinking, the
 * GBBuchung rows that reference them.
 */
using VELVORA.GEObüro.Domain;
using System.Linq;
using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL.Auftrag
{
    public class AuftragsNebenkosten
    {
        private readonly GEObueroModel model;

        public AuftragsNebenkosten(GEObueroModel model)
        {
            this.model = model;
        }

        public void Delete(IQueryable<GBAuftrag> aufträge, bool buchungenLöschen)
        {
            var nebenkostenQuery =
                from neko in model.GBNebenkosten
                join auftrag in aufträge on neko.C_Auftrag equals auftrag.ID
                select neko;

            var buchungQuery =
                from neko in nebenkostenQuery
                join buchung in model.GBBuchung on neko.ID equals buchung.C_Nebenkosten
                where buchung.C_Nebenkosten != null
                select buchung;

            // buchungQuery is built on nebenkostenQuery, so it must run before the GBNebenkosten
            // delete, because afterwards the join would match no bookings. With buchungenLöschen
            // false, bookings survive with C_Nebenkosten set to null.
            if (buchungenLöschen)
                buchungQuery.Delete();
            else
                buchungQuery.Update(o => new GBBuchung { C_Nebenkosten = null});

            nebenkostenQuery.Delete();
        }
    }
}
