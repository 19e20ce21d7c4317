/*
 * Retrieves a single order by its numeric id.
 */
using VELVORA.AuftragsexportSN.Contracts;

namespace VELVORA.AuftragsexportSNExport.Contracts.Controllers
{
    public interface IAuftragController
    {
        IAuftrag GetAuftrag(int id);
    }
}
