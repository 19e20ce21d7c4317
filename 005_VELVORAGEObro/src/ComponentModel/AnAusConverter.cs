/*
 * Shows booleans in property grids as the words "An" and "Aus" and turns typed text back into
 * booleans. Only the exact string "An" counts as true in both directions, so any other text, even
 * "True", becomes false. ConvertFrom rewrites the text to "True" or "False" and lets the base
 * BooleanConverter parse it.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace VELVORA.GEObüro.ComponentModel
{
	public class AnAusConverter : BooleanConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
				return true;
			
			return base.CanConvertTo(context, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, 
			object value, Type destinationType)
		{
			// The value is compared through ToString with "True", so a true bool yields "An" and
			// false or any other value yields "Aus".
			if (destinationType == typeof(string))
				if (value.ToString() == "True")
					return "An";
				else
					return "Aus";

			if (destinationType == typeof(bool))
				if (value.ToString() == "An")
					return true;
				else
					return false;

			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value.GetType() == typeof(string))
			{
				if (value.ToString() == "An")
					value = "True";
				else
					value = "False";
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
