/*
 * Enumerates position kinds 0 to 4 through GenericEnumConverter. All of them except Info take
 * localized descriptions; Info uses a fixed Description text.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.ML;
using System.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	[TypeConverter(typeof(GenericEnumConverter))]
	public enum Postentyp
	{
		[ml_Description(1054, "Normal")]
		Normal = 0,
		[ml_Description(5754, "alternativ")]
		alternativ = 1,
		[ml_Description(5755, "bei Bedarf")]
		bei_Bedarf = 2,
		[ml_Description(5756, "Gruppe")]
		Gruppe = 3,
		[Description("Info")]
		Info = 4,
	}
}
