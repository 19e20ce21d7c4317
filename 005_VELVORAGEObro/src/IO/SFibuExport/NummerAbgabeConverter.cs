using System;
using System.ComponentModel;
using System.Globalization;

namespace VELVORA.GEObüro.IO.SFibuExport
{
	/// <summary>
	/// Number of the next export file: a whole number from 1 on, as the setting reads it back.
	/// </summary>
	public class NummerAbgabeConverter : Int32Converter
	{
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			object result = base.ConvertFrom(context, culture, value);
			if (result is int nummer && nummer < 1)
				throw new ArgumentOutOfRangeException(nameof(value), nummer, "Die Abgabe-Nummer muss 1 oder größer sein.");
			return result;
		}
	}
}
