/*
 * Wraps an IDynamicBrowsable object as an ICustomTypeDescriptor, so that property grids and other
 * TypeDescriptor consumers see its metadata with some properties hidden at run time. Each member
 * forwards to TypeDescriptor with noCustomTypeDesc set to true. That reads the object's own type
 * metadata without routing back through a custom descriptor. The two GetProperties overloads are
 * the exception: they pass the base collection through GetVisibleProperties, which drops a
 * property only when its DynamicBrowsableAttribute says so.
 */
using VELVORA.GEObüro.ComponentModel;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base {
	public class FilteredCustomTypeDescriptor : ICustomTypeDescriptor {
		protected IDynamicBrowsable dynamicBrowsable;

		public FilteredCustomTypeDescriptor(IDynamicBrowsable dynamicBrowsable = null) {
			this.dynamicBrowsable = dynamicBrowsable;
		}

		public AttributeCollection GetAttributes() {
			return TypeDescriptor.GetAttributes(dynamicBrowsable, true);
		}

		public string GetClassName() {
			return TypeDescriptor.GetClassName(dynamicBrowsable, true);
		}

		public string GetComponentName() {
			return TypeDescriptor.GetComponentName(dynamicBrowsable, true);
		}

		public TypeConverter GetConverter() {
			return TypeDescriptor.GetConverter(dynamicBrowsable, true);
		}

		public EventDescriptor GetDefaultEvent() {
			return TypeDescriptor.GetDefaultEvent(dynamicBrowsable, true);
		}

		public PropertyDescriptor GetDefaultProperty() {
			return TypeDescriptor.GetDefaultProperty(dynamicBrowsable, true);
		}

		public object GetEditor(System.Type editorBaseType) {
			return TypeDescriptor.GetEditor(dynamicBrowsable, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes) {
			return TypeDescriptor.GetEvents(dynamicBrowsable, attributes, true);
		}

		public EventDescriptorCollection GetEvents() {
			return TypeDescriptor.GetEvents(dynamicBrowsable, true);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
			PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(dynamicBrowsable, attributes, true);
			return GetVisibleProperties(baseProps);
		}

		public PropertyDescriptorCollection GetProperties() {
			PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(dynamicBrowsable, true);
			return GetVisibleProperties(baseProps);
		}

		private PropertyDescriptorCollection GetVisibleProperties(PropertyDescriptorCollection baseProps) {
			// A new collection is filled with the kept descriptors instead of removing entries
			// from baseProps, so the collection TypeDescriptor returned is left untouched.
			var newProps = new PropertyDescriptorCollection(null);

			foreach (PropertyDescriptor oProp in baseProps) {
				if (IsPropertyVisible(oProp)) {
					newProps.Add(oProp);
				}
			}

			return newProps;
		}

		private bool IsPropertyVisible(PropertyDescriptor oProp) {
			// A property without a DynamicBrowsableAttribute stays visible. If a property has
			// several such attributes, only the first one decides, because of the break.
			bool ret = true;
			foreach (Attribute attrib in oProp.Attributes) {
				if (attrib is DynamicBrowsableAttribute) {
					ret = ((DynamicBrowsableAttribute)attrib).Enabled(dynamicBrowsable, oProp);
					break;
				}
			}
			return ret;
		}

		public object GetPropertyOwner(PropertyDescriptor pd) {
			// Always returns the wrapped object, whatever pd is, so every property value is read
			// from and written to dynamicBrowsable.
			return dynamicBrowsable;
		}
	}
}
