/*
 * Passes a provider key string to a map provider's configuration.
 */
using GMap.NET.MapProviders;
using VELVORA.GEObüro.ML;
using System.Windows.Forms;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.GeoMap
{
    internal interface IProviderConfigurator
    {
        void SetKey(string providerKey);
    }
}
