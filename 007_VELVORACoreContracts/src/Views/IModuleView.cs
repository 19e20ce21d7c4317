/*
 * Declares a module view that exposes its controller, with Initialize and Shutdown calls.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Commands;

namespace VELVORA.Core.Contracts.Views
{
    public interface IModuleView
    {
        IModuleController Controller { get; }

        void Initialize();
        void Shutdown();
    }
}
