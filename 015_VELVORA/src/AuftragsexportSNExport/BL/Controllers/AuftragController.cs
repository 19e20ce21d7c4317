/*
 * Looks up a single order by id by delegating to AuftragRepository, which decides whether null
 * comes back.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.DAL.Repositories;

namespace VELVORA.AuftragsexportSNExport.BL.Controllers
{
    internal class AuftragController : IAuftragController
    {
        private readonly AuftragRepository auftragRepository;
        public IAuftrag? GetAuftrag(int id) => auftragRepository.GetAuftrag(id);

        public AuftragController(AuftragRepository auftragRepository)
        {
            this.auftragRepository = auftragRepository;
        }
    }
}
