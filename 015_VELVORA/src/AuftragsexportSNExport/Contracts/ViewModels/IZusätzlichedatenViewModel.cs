/*
 * Exposes the command that creates additional data.
 */
using VELVORA.Core.Commands;

namespace VELVORA.AuftragsexportSNExport.Contracts.ViewModels
{
    public interface IZusätzlichedatenViewModel
    {
        DefaultCommand CreateZusätzlichedatenCommand { get; }
    }
}
