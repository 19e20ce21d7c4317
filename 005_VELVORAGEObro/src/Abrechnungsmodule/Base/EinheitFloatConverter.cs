using System;
using System.ComponentModel;
using System.Globalization;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Shows a float with its unit ("12,5 km") and reads it back with or without the unit; blank
	/// input gives 0.
	/// </summary>
	public abstract class EinheitFloatConverter : TypeConverter
	{
		protected abstract string Einheit { get; }

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string text)
			{
				text = text.Trim();
				if (text.EndsWith(Einheit, StringComparison.OrdinalIgnoreCase))
					text = text.Substring(0, text.Length - Einheit.Length).Trim();
				if (text.Length == 0)
					return 0f;
				return float.Parse(text, NumberStyles.Float, culture ?? CultureInfo.CurrentCulture);
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is float zahl)
				return zahl.ToString("0.##", culture ?? CultureInfo.CurrentCulture) + " " + Einheit;
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Kilometres in the property grid.
	/// </summary>
	public class KmConverter : EinheitFloatConverter
	{
		protected override string Einheit => "km";
	}

	/// <summary>
	/// Hours in the property grid.
	/// </summary>
	public class StdConverter : EinheitFloatConverter
	{
		protected override string Einheit => "Std";
	}
}
