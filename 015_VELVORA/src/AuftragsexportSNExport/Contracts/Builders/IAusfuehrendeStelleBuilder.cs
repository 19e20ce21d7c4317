/*
 * Builds the executing office section of the export from a single order.
 */
using VELVORA.AuftragsexportSN.Contracts;
using PortalSNExport.Model.PortalSn;

namespace VELVORA.AuftragsexportSNExport.Contracts.Builders
{
    public interface IAusfuehrendeStelleBuilder
    {
        ausfuehrendeStelleType Build(IAuftrag auftrag);
    }
}
