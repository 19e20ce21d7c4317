/*
 * Offers the names of all providers in GMapProviders.List as a fixed choice list for a property.
 * Because the values are exclusive, only names from that list can be picked.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using GMap.NET.MapProviders;

namespace VELVORA.GEObüro.GeoMap
{
    class GMapProviderConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The list is built from the provider names at each call, so it always matches
            // GMapProviders.List.
            return new StandardValuesCollection(GMapProviders.List.Select(p => p.Name).ToList());
        }
    }
}
