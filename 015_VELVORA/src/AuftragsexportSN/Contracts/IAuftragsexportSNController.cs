/*
 * Declares writing a PortalSn auftragType to the given file path.
 */
using PortalSNExport.Model.PortalSn;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IAuftragsexportSNController
    {
        void Export(auftragType auftrag, string filePath);

    }
}
