/*
 * Exposes the export command, target path and the selected order with its export model.
 */
using PortalSNExport.Model.PortalSn;
using VELVORA.Core.Commands;
using VELVORA.AuftragsexportSN.Contracts;

namespace VELVORA.AuftragsexportSNExport.Contracts.ViewModels
{
    public interface IExportViewModel
    {
        DefaultCommand ExportCommand { get; }
        string ExportFilePath { get; }
        IAuftrag SelectedAuftrag { get; set; }
        auftragType Auftrag { get; set; }
    }
}
