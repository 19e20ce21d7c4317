/*
 * Keeps the Google map provider it receives; its SetKey implementation leaves that provider
 * unchanged.
 */
using GMap.NET.MapProviders;

namespace VELVORA.GEObüro.GeoMap
{
    class GoogleProviderConfigurator : IProviderConfigurator
    {
        private readonly GoogleMapProviderBase provider;

        public GoogleProviderConfigurator(GoogleMapProviderBase provider)
        {
            this.provider = provider;
        }

        public void SetKey(string providerKey)
        {
        }
    }
}
