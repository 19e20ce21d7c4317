/*
 * Marker attribute whose Enabled method leaves the visibility decision for a descriptor to the
 * object's PropertyBrowsable.
 */
using System;
using System.ComponentModel;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.ComponentModel
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class DynamicBrowsableAttribute : Attribute
	{
		public bool Enabled(IDynamicBrowsable art, PropertyDescriptor pd)
		{
			return art.PropertyBrowsable(pd);
		}
	}
}
