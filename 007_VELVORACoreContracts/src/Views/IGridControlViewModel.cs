/*
 * Declares a grid view model with OK and cancel commands and a read-only data source.
 */
using VELVORA.Core.Contracts.Commands;

namespace VELVORA.Core.Contracts.Views
{
    public interface IGridControlViewModel
    {
        IDefaultCommand CancelCommand { get; }
        object DataSource { get; }
        IDefaultCommand OkCommand { get; }
    }
}
