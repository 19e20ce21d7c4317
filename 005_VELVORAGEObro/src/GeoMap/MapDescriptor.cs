/*
 * Pairs a map provider with its display text. The one-argument constructor uses the provider's
 * Name as the description.
 */
using GMap.NET.MapProviders;

namespace VELVORA.GEObüro.GeoMap
{
    public class MapDescriptor
    {
        public string Description { get; private set; }

        public GMapProvider Provider { get; private set; }

        public MapDescriptor(GMapProvider provider) : this(provider, provider.Name) { }

        public MapDescriptor(GMapProvider provider, string description)
        {
            Provider = provider;
            Description = description;
        }
    }
}
