/*
 * Exposes the single command that starts integration.
 */
using VELVORA.Core.Commands;

namespace VELVORA.AuftragsexportSNExport.Contracts.ViewModels
{
    public interface IIntegrateViewModel
    {
        DefaultCommand IntegrateCommand { get; }
    }
}
