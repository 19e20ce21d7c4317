/*
 * Clears an order's master data without deleting the order. One batch UPDATE sets the listed
 * columns to null for every order in the query. Then the user data rows reached from those orders
 * are deleted, both directly in the database.
 */
using System.Linq;
using VELVORA.GEObüro.Domain;
using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL.Auftrag
{
    public class Stammdaten
    {
        private readonly GEObueroModel model;

        public Stammdaten(GEObueroModel model)
        {
            this.model = model;
        }

        public void Delete(IQueryable<GBAuftrag> aufträge)
        {
            aufträge.Update(auftrag => new GBAuftrag
            {
                C_Projekt = null, Objekt = null, Lage = null, Betreff = null,
                Bodenwert = null, Gebäudewert = null, Normalherstellungskosten = null,
                gesperrt_seit = null, TechnikPfad = null, Rechtswert = null,
                Hochwert = null, C_Mitarbeiter_verantwortlich = null,
                C_Lagerort = null, Notizen = null
            });

            // Selecting the navigation property yields the user data rows, so the batch delete
            // targets that table rather than the orders.
            aufträge.Select(a => a.GBAuftragUserdaten).Delete();
        }
    }
}
