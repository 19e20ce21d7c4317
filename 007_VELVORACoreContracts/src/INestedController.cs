/*
 * Exposes one read-only controller of type IControllerBase, with no other members.
 */
using VELVORA.Core.Contracts.Controller;

namespace VELVORA.Core.Contracts
{
    public interface INestedController
    {
        IControllerBase Controller { get; }
    }
}
