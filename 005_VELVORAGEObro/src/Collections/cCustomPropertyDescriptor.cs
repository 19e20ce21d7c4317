/*
 * Exposes one cPropertyItem as a PropertyDescriptor: it reads and writes the item's Value directly
 * and takes the name, description, category and read-only state from the item. Reset is offered
 * only for AbrechnungsmodulKonfiguration values, which are restored in place through
 * SetDefaultValues.
 */
using System;
using System.ComponentModel;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Collections
{
	public class cCustomPropertyDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private cPropertyItem _propertyItem;
		public cCustomPropertyDescriptor(cPropertyItem propertyItem, System.Attribute[] attrs) : base(propertyItem.DisplayName, attrs)
		{
			this._propertyItem = propertyItem;
		}
		public override bool CanResetValue(object component)
		{
			// This check is the precondition for the cast in ResetValue, so reset is only offered
			// when that cast will succeed.
			return _propertyItem.Value is AbrechnungsmodulKonfiguration;
		}
		public override Type ComponentType
		{
			get
			{
				return null;
			}
		}
		public override object GetValue(object component)
		{
			return _propertyItem.Value;
		}
		public override bool IsReadOnly
		{
			get
			{
				return _propertyItem.ReadOnly;
			}
		}

		public override Type PropertyType
		{
			get
			{
				// The type comes from the current value, so it follows whatever SetValue stored
				// last.
				return _propertyItem.Value.GetType();
			}
		}
		public override void ResetValue(object component)
		{
			((AbrechnungsmodulKonfiguration)_propertyItem.Value).SetDefaultValues();
		}
		public override void SetValue(object component, object value)
		{
			_propertyItem.Value = value;
		}
		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
		public override string Description
		{
			get { return _propertyItem.Description; }
		}
		public override string Category
		{
			get { return _propertyItem.Category; }
		}
		public override string DisplayName
		{
			get { return _propertyItem.DisplayName; }
		}
	}
}
