/*
 * Enumerates booking kinds that GenericEnumConverter shows with localized descriptions.
 * Undefiniert has an empty description and is marked non-browsable.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.ML;
using System.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	[TypeConverter(typeof(GenericEnumConverter))]
	public enum Buchungsart
	{
		[ml_Description(1823, "Erlös")]
		Erlös = 1,
		[ml_Description(1553, "Auslagen")]
		Auslagen = 2,
		[ml_Description(1501, "Umsatzsteuer")]
		Umsatzsteuer = 100,
		[Description("")]
		[Browsable(false)]
		Undefiniert = 101
	}
}
