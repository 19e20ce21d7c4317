/*
 * Lets a property grid show an arbitrary list of named values as if they were properties of one
 * object. cPropertyItem holds a value plus its grid metadata. cPropertyItemCollection stores the
 * items and acts as its own ICustomTypeDescriptor: GetProperties(Attribute[]) hands out one
 * cCustomPropertyDescriptor per item, so grid edits go back into that item. The remaining
 * descriptor members pass through to TypeDescriptor with custom type description suppressed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms.Design;

namespace VELVORA.GEObüro.Collections
{
	/// <summary>
	/// Holds one grid entry. DisplayName is also the descriptor's name and the key that Remove
	/// searches for.
	/// </summary>
	public class cPropertyItem
	{
		public string DisplayName { get; set; }
		public string Description { get; set; }
		public bool ReadOnly { get; set; }
		public object Value { get; set; }
		public string Category { get; set; }

		/// <summary>
		/// The params attributes are handed unchanged to the item's descriptor, so editors,
		/// converters or browsable flags can be attached per item.
		/// </summary>
		public cPropertyItem(string _DisplayName, string _Description, bool _ReadOnly, object _Value, string _Category, params Attribute[] _attrs)
		{
			DisplayName = _DisplayName;
			Description = _Description;
			ReadOnly = _ReadOnly;
			Value = _Value;
			Category = _Category;
			attrs = _attrs;
		}

	    public virtual Attribute[] attrs { get; set; }
	}

	public class cPropertyItemCollection : System.Collections.CollectionBase, ICustomTypeDescriptor
	{
		public void Add(cPropertyItem Property)
		{
			this.List.Add(Property);
		}

		/// <summary>
		/// Removes only the first item whose DisplayName equals Name and does nothing when none
		/// matches. Returning right after Remove is needed because changing the list while the
		/// foreach continues would make the enumerator throw.
		/// </summary>
		public void Remove(string Name)
		{
			foreach (cPropertyItem Prop in this.List)
			{
				if (Prop.DisplayName == Name) { this.List.Remove(Prop); return; }
			}
		}

		public cPropertyItem this[int index]
		{
			get { return (cPropertyItem)this.List[index]; }
			set
			{
				this.List[index] = value;
			}
		}
		#region TypeDescriptor Implementation
		// Most of the functions required by the ICustomTypeDescriptor are
		// merely pass through functions.  Looking up the object model for
		// TypeDescriptor will give you good information on what they do.
		public AttributeCollection GetAttributes()
		{
			// Passing true for noCustomTypeDesc makes TypeDescriptor describe the class itself
			// instead of calling back into this implementation, which would recurse.
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		// We create an array of PropertyDescriptors (one for each item in our collection);
		// each descriptor reads and writes the value of its item.
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// Ignores the attributes filter and returns one descriptor for every item, in list
			// order.
			PropertyDescriptor[] newProps = new PropertyDescriptor[this.Count];
			for (int i = 0; i < this.Count; i++)
			{
				cPropertyItem pi = this[i];
				newProps[i] = new cCustomPropertyDescriptor(pi, pi.attrs);
			}

			return new PropertyDescriptorCollection(newProps);
		}

		public PropertyDescriptorCollection GetProperties()
		{
			// Unlike the overload above, this one does not use the items; it returns the class's
			// own reflected properties.
			return TypeDescriptor.GetProperties(this, true);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Every descriptor's owner is this collection; cCustomPropertyDescriptor ignores the
			// component argument and works on its own item.
			return this;
		}

        public override string ToString()
        {
            // Returns a fixed placeholder text instead of the type name.
            return "...";
        }
    #endregion
  }
}
