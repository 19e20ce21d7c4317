/*
 * Extends ILoadable for configurable modules. Init receives the UI controller, GetKonfigurationen
 * and SetKonfigurationen exchange a Parameter.Konfiguration, and Reset and GetModulName complete
 * the contract.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.PlugIns
{
    public interface ILoadableKonfiguration : ILoadable
    {
        void Init(IApplicationUIController controller);

        void Reset();

        GEObüro.Parameter.Konfiguration GetKonfigurationen();

        void SetKonfigurationen(GEObüro.Parameter.Konfiguration konfiguration);

        string GetModulName(); 
    }
}
