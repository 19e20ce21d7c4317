/*
 * Controller for the orders of one Auftragsliste; the list id flows two ways. Before each load,
 * the Loading handler copies the controller's Id into the query so the SELECT filters by it.
 * SetAuftragslisteId stores a new id and makes the repository rewrite its default and rows to it.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using System;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragAuftragslisteController : ItemController<AuftragAuftragslisteItem, IAuftragAuftragslisteItem, int>
    {
        private AuftragAuftragslisteRepository AuftragAuftragslisteRepository => (AuftragAuftragslisteRepository)Repository;
        
        public AuftragAuftragslisteController(AuftragAuftragslisteRepository repository) : base(repository)
        {
            Loading += AuftragAuftragslisteController_Loading;
        }

        private void SetQueryId(int id)
        {
            this.AuftragAuftragslisteRepository.AuftragAuftragslisteQuery.AuftragslisteId = id;
        }

        private void AuftragAuftragslisteController_Loading(object sender, EventArgs e)
        {
            SetQueryId(Id);
        }

        public void SetAuftragslisteId(int id)
        {
            // The same id returns early, so loaded rows are not rewritten and no change is made.
            if (Id == id)
            {
                return;
            }

            SetId(id);
            AuftragAuftragslisteRepository.SetAuftragslisteId(id);
        }
    }
}
