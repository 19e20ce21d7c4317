/*
 * Deletes the GBNebenkosten rows of a set of orders in the database, first either deleting the
 * GBBuchung rows that point to them or setting their C_Nebenkosten to null.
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
            var nebenkosten = model.GBNebenkosten.Join(aufträge, neko => neko.C_Auftrag, auftrag => auftrag.ID, (neko, auftrag) => neko);
            var buchungen = nebenkosten.Join(model.GBBuchung, neko => neko.ID, buchung => buchung.C_Nebenkosten, (neko, buchung) => new { neko, buchung })
                                           .Where(n => n.buchung.C_Nebenkosten != null)
                                           .Select(n => n.buchung);
            // Bookings are handled before the delete below, because this query joins on
            // nebenkosten and would match nothing once those rows are gone.
            if (buchungenLöschen)
                buchungen.Delete();
            else
                buchungen.Update(o => new GBBuchung { C_Nebenkosten = null });
            nebenkosten.Delete();
        }
    }
}
