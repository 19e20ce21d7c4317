/*
 * Two-value enum, neu as 0 and alt as 1, converted for display by UstSatzConverter.
 */
using VELVORA.GEObüro.ComponentModel;
using System.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base.Enums
{
	[TypeConverter(typeof(UstSatzConverter))]
	public enum UstSatz
	{
		neu, alt
	}
}
