/*
 * Builds the applicant entries of the export from the order's addresses and its parcel entries,
 * returning one array for the serialized model.
 */
using VELVORA.AuftragsexportSN.Contracts;
using PortalSNExport.Model.PortalSn;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.Contracts.Builders
{
    public interface IAntragstellerBuilder
    {
        antragstellerItemType[] Build(IEnumerable<IAdresse> auftragsAdressen, IEnumerable<IAuftragGemarkung> flurstückGemarkungen);
    }
}
