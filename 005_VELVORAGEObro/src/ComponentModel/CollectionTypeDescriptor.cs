/*
 * Wraps an object's default type descriptor so that collection-valued properties show up as
 * separate inline entries. GetProperties takes the base descriptors and keeps each one, unless it
 * carries DisplayInLineObjectsAttribute. In that case the descriptor is replaced by one descriptor
 * per cPropertyItem found in its current value. Every descriptor that is kept or created passes
 * through getDescriptor, which subclasses may override to swap a descriptor or drop it by
 * returning null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.ComponentModel
{
	public class CollectionTypeDescriptor : CustomTypeDescriptor
	{
		public readonly Object SelectedObject;

		public CollectionTypeDescriptor(Object selectedObject) :
			base(TypeDescriptor.GetProvider(selectedObject).GetTypeDescriptor(selectedObject))
		{
			SelectedObject = selectedObject;
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}
      
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection pdc = base.GetProperties(attributes);
			List<PropertyDescriptor> newDscr = new List<PropertyDescriptor>();

			foreach (PropertyDescriptor pd in pdc)
				addDescriptorToList(pd, newDscr, attributes);

			return new PropertyDescriptorCollection(newDscr.ToArray());
		}

		private void addDescriptorToList(PropertyDescriptor descr, List<PropertyDescriptor> descrList, Attribute[] attributes)
		{
			PropertyDescriptor pd = getDescriptor(descr);
			List<Attribute> a = new List<Attribute>();

			// The inline entries inherit the collection property's attributes except its display
			// name and the inline marker, so they don't all carry the collection's name.
			foreach (Attribute at in descr.Attributes)
			{
				if (!(at is DisplayNameAttribute))
				{
					if (! (at is DisplayInLineObjectsAttribute))
						a.Add(at);
				}
			}

			foreach (Attribute attribute in descr.Attributes)
			{
				if (attribute is DisplayInLineObjectsAttribute)
				{
					Object propertyValue = descr.GetValue(SelectedObject);

					if (propertyValue is ICollection)
					{
						foreach (Object o in (ICollection) propertyValue)
						{
							if (o is cPropertyItem)
							{
								PropertyDescriptor pd2 = new cCustomPropertyDescriptor((cPropertyItem) o, a.ToArray());
								pd2 = getDescriptor(pd2);

								if (pd2 != null)
									descrList.Add(pd2);
							}
						}
					}

					// The collection property itself is never listed, even when its value is not a
					// collection or holds no cPropertyItem; then it simply vanishes from the grid.
					pd = null;
					break;
				}
			}

			if (pd != null)
				descrList.Add(pd);
		}

		protected virtual PropertyDescriptor getDescriptor(PropertyDescriptor descr)
		{
			return descr;
		}
	}
}
