/*
 * Builds the cost-debtor entries from the addresses of those bearing costs and the order's cost
 * items, returning them as an array.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Model.PortalSn;
using PortalSNExport.Model.PortalSn;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.Contracts.Builders
{
    public interface IKostenschuldnerBuilder
    {
        kostenschuldnerItemType[] Build(IEnumerable<IAdresse> kostenträgerAdressen, IEnumerable<IAnsatz> ansätze);
    }
}
