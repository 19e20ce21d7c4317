/*
 * Maintains named order lists in an Entity Framework context. A list is looked up or created by
 * name, order IDs are linked to it without duplicates, and all links can be cleared. None of these
 * methods saves; every change stays in the shared context until the caller calls SaveChanges.
 */
using VELVORA.GEObüro.Domain;
using System.Linq;

namespace VELVORA.GEObüro.DAL.EF
{
    public class AuftragslisteRepository
    {
        private readonly GEObueroModel context;

        public AuftragslisteRepository(GEObueroModel context)
        {
            this.context = context;
        }

        public GBAuftragsliste Get(string name)
        {
            return context.GBAuftragsliste.Where(a => a.Name == name).FirstOrDefault();
        }

        public GBAuftragsliste Create(string name)
        {
            // Create() builds the entity through the set, and Add marks it for insertion on the
            // next save.
            var result = context.GBAuftragsliste.Create();
            result.Name = name;
            context.GBAuftragsliste.Add(result);
            return result;
        }

        public void AddAufträge(GBAuftragsliste auftragsliste, int[] auftragsIds)
        {
            foreach (var id in auftragsIds)
            {
                // An ID already in the list is skipped, so repeated IDs in the input or a second
                // call link each order only once.
                var existAuftrag = ExistAuftragInAuftragsliste(auftragsliste, id);
                if (existAuftrag)
                    continue;
                var auftrag = GetAuftragFromContext(id);
                auftragsliste.GBAuftrag.Add(auftrag);
            }
        }

        private GBAuftrag GetAuftragFromContext(int id)
        {
            var result = context.GBAuftrag.Where(a => a.ID == id).FirstOrDefault();
            if (result == null)
            {
                // An ID not found in the database yields a new entity carrying only that ID, and
                // Attach tracks it as existing rather than as a new row.
                result = new GBAuftrag();
                result.ID = id;
            }
            context.GBAuftrag.Attach(result);
            return result;
        }

        private bool ExistAuftragInAuftragsliste(GBAuftragsliste auftragsliste, int id)
        {
            return auftragsliste.GBAuftrag.Where(a => a.ID == id).FirstOrDefault() != null;
        }

        public void RemoveAufträge(GBAuftragsliste liste)
        {
            liste.GBAuftrag.Clear();
        }
    }
}
