/*
 * Hands a provider key to a Bing map provider by writing it into that provider's ClientKey
 * property whenever SetKey is called.
 */
using GMap.NET.MapProviders;

namespace VELVORA.GEObüro.GeoMap
{
    internal class BingProviderConfigurator : IProviderConfigurator
    {
        private readonly BingMapProviderBase provider;

        public BingProviderConfigurator(BingMapProviderBase provider)
        {
            this.provider = provider;
        }

        public void SetKey(string providerKey)
        {
            provider.ClientKey = providerKey;
        }
    }
}
