/*
 * Adds a Show call returning bool? to the nested-controller contract.
 */
namespace VELVORA.Core.Contracts
{
    public interface IView : INestedController
    {
        bool? Show();
    }
}
