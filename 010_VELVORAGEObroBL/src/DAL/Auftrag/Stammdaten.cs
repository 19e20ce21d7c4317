/*
 * Wipes the master data of a set of orders in place: one batch update sets a fixed list of
 * descriptive, project, staff and location fields to null on each matching order, while the order
 * rows themselves remain.
 */
using System.Linq;
using Z.EntityFramework.Plus;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL.Auftrag;

public class Stammdaten
{
    private readonly GEObueroModel model;

    public Stammdaten(GEObueroModel model)
    {
        this.model = model;
    }

    public void Delete(IQueryable<GBAuftrag> aufträge)
    {
        // Fields not listed here keep their values.
        aufträge.Update(auftrag => new GBAuftrag()
                                   {
                                       C_Projekt                = null,
                                       Objekt                   = null,
                                       Lage                     = null,
                                       Betreff                  = null,
                                       Bodenwert                = null,
                                       Gebäudewert              = null,
                                       Normalherstellungskosten = null,
                                       gesperrt_seit            = null,
                                       TechnikPfad              = null,
                                       Rechtswert               = null,
                                       Hochwert                 = null,
                                       C_Mitarbeiter_verantwortlich = null,
                                       C_Lagerort = null,
                                       Notizen = null
                                   });

        // Then a second immediate statement deletes the rows reached through each order's
        // GBAuftragUserdaten navigation.
        aufträge.Select(a => a.GBAuftragUserdaten).Delete();
    }
}
