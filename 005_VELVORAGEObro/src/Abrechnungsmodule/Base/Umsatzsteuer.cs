using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.ML;
using System.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// UmsatzsteuerConverter formats these values instead of the generic converter.
	/// </summary>
	[TypeConverter(typeof(UmsatzsteuerConverter))]
	public enum Umsatzsteuer
	{
		/// <summary>
		/// Keine MWSt
		/// </summary>
		[ml_Description(5757, "Frei")]
		Frei = 0,
		/// <summary>
		/// normale MWSt = 19 %
		/// </summary>
		[ml_Description(1054, "Normal")]
		Normal = 1,
		/// <summary>
		/// Alternative MWST = 7 % 
		/// </summary>
		[ml_Description(5758, "Verringert")]
		Verringert = 2,
		/// <summary>
		/// keine Angabe
		/// </summary>
		[ml_Description(242, "Keine")]
		[Browsable(false)]
		Keine = 3,
	}
}
