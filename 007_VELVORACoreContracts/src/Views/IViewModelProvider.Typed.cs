/*
 * Generic contract that exposes a get-only ViewModel of the chosen type.
 */
namespace VELVORA.Core.Contracts.Views
{
    public interface IViewModelProvider<TViewModel>
    {
        TViewModel ViewModel { get; }
    }
}
