/*
 * Removes or detaches the appointments of a set of orders. Delete erases the appointments and
 * their resource assignments with immediate batch statements, while Detach loads the orders and
 * clears their appointment collections through the tracked context.
 */
using System.Linq;
using Z.EntityFramework.Plus;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL.Auftrag;

public class AuftragsTermine
{
    private readonly GEObueroModel model;

    public AuftragsTermine(GEObueroModel model)
    {
        this.model = model;
    }

    public void Delete(IQueryable<GBAuftrag> aufträge)
    {
        var termine = model.GBTermin.Join(aufträge,
                                          termin => termin.C_Auftrag,
                                          auftrag => auftrag.ID,
                                          (termin, auftrag) => termin);

        // Resource assignments go first, because the join reaches them through the appointment
        // query, which would be empty afterwards.
        model.GBTerminRessource.Join(termine,
                                     terminRessource => terminRessource.C_Termin,
                                     termin => termin.ID,
                                     (terminRessource, termin) => terminRessource)
                               .Delete();
        termine.Delete();
    }

    public void Detach(IQueryable<GBAuftrag> aufträge)
    {
        foreach (var auftrag in aufträge.ToList())
        {
            auftrag.GBTermin.Clear();
        }

        model.SaveChanges();
    }
}
