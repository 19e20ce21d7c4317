/*
 * Ust mode with keine as 0, neu as 1 and alt as 2, each with a localized description.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.ML;
using System.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	[TypeConverter(typeof(GenericEnumConverter))]
	public enum UstAbrechnung
	{
		[ml_Description(938, "keine")]
		keine = 0,
		[ml_Description(4756, "neu")]
		neu = 1,
		[ml_Description(5753, "alt")]
		alt = 2,
	}
}
