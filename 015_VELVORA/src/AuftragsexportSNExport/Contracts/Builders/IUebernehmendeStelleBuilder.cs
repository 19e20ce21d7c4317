/*
 * Builds the receiving office section from an order together with its addresses and parcel
 * entries.
 */
using VELVORA.AuftragsexportSN.Contracts;
using PortalSNExport.Model.PortalSn;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.Contracts.Builders
{
    public interface IUebernehmendeStelleBuilder
    {
        uebernehmendeStelleType Build(IAuftrag auftrag, IEnumerable<IAdresse> adressen, IEnumerable<IAuftragGemarkung> auftragGemarkungen);
    }
}
