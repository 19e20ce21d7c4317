/*
 * Writes a finished order model to the given file path.
 */
using PortalSNExport.Model.PortalSn;

namespace VELVORA.AuftragsexportSNExport.Contracts.Controllers
{
    public interface IAuftragsexportSNController
    {
        void Export(auftragType auftrag, string filePath);
    }
}
