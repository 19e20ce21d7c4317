/*
 * Exposes one read-only ViewModel typed as object.
 */
namespace VELVORA.Core.Contracts.Views
{
    public interface IViewModelProvider
    {
        object ViewModel { get; }
    }
}
