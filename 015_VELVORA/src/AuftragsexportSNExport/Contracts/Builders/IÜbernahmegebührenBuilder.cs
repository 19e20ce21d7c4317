/*
 * Builds the takeover-fee section for one address from the nested item mapping, the per-item total
 * shares and a flag.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Model.PortalSn;
using PortalSNExport.Model.PortalSn;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.Contracts.Builders
{
    public interface IÜbernahmegebührenBuilder
    {
        /// <summary>
        /// The mapping has the same nested shape that IAnsatzController.LoadKostenträgerMapping
        /// returns, and the share dictionary matches GetGesamtSummenAnteileByAnsatz, so both
        /// controller results fit here directly.
        /// </summary>
        angabeUebernahmegebuehrenType Build(IAdresse currentAdresse, Dictionary<int, Dictionary<int, List<int>>> ansatzKostenträgerMapping, 
            Dictionary<int, List<Anteil>> gesamtSummenAnteile, bool übernahmegebührenAutomatikExists);
    }
}
