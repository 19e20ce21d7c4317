/*
 * Adds a settable module controller to the base controller contract.
 */
using VELVORA.Core.Contracts.Controller;

namespace VELVORA.Core.Contracts
{
    public interface IMainControllerBase : IControllerBase
    {
        IModuleController ModulController { get; set; }
    }
}
