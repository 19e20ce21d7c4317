/*
 * Lets an object decide, for each property descriptor, whether that property is browsable.
 */
using System.ComponentModel;

namespace VELVORA.GEObüro.ComponentModel
{
    public interface IDynamicBrowsable
    {
        bool PropertyBrowsable(PropertyDescriptor pd);
    }
}
