/*
 * Removes or unlinks the appointments of a set of orders. Delete runs two batch statements,
 * resource assignments first and then the appointments. Detach works through change tracking and
 * SaveChanges.
 */
using System.Linq;
using VELVORA.GEObüro.Domain;
using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL.Auftrag
{
    public class AuftragsTermine
    {
        private readonly GEObueroModel model;

        public AuftragsTermine(GEObueroModel model)
        {
            this.model = model;
        }

        public void Delete(IQueryable<GBAuftrag> aufträge)
        {
            var termine = model.GBTermin
                .Join(
                    aufträge,
                    termin => termin.C_Auftrag,
                    auftrag => auftrag.ID,
                    (termin, auftrag) => termin
                );

            // Must run before termine.Delete(), because both statements evaluate the deferred
            // termine query again; once the appointments are gone, this join would find no
            // assignments.
            model.GBTerminRessource
                .Join(
                    termine,
                    terminRessource => terminRessource.C_Termin,
                    termin => termin.ID,
                    (terminRessource, termin) => terminRessource
                ).Delete();

            termine.Delete();
        }

        public void Detach(IQueryable<GBAuftrag> aufträge)
        {
            // ToList loads the orders so their appointment collections can be cleared. What
            // SaveChanges then does with the removed appointments depends on how the relationship
            // is mapped.
            foreach (var auftrag in aufträge.ToList())
            {
                auftrag.GBTermin.Clear();
            }

            model.SaveChanges();
        }
    }
}
