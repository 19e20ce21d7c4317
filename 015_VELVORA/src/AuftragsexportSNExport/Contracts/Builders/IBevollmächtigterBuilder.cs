/*
 * Builds the authorized-representative entries from an order id, its parcel entries and its
 * addresses, returning them as an array.
 */
using VELVORA.AuftragsexportSN.Contracts;
using PortalSNExport.Model.PortalSn;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.Contracts.Builders
{
    public interface IBevollmächtigterBuilder
    {
        bevollmaechtigterItemType[] Build(int auftragId, IEnumerable<IAuftragGemarkung> flurstückGemarkungen, IEnumerable<IAdresse> auftragsAdressen);
    }
}
