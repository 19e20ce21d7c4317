/*
 * Three choices with fixed values 0 to 2; nicht_ausgeben is 0 and is therefore the default.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
	[TypeConverter(typeof(GenericEnumConverter))]
	public enum AusgabeFormatInterneRechnungen
	{
		[Description("nicht ausgeben")] nicht_ausgeben = 0,
		/// <summary>
		/// KOAS has no Description attribute, unlike the members on either side of it.
		/// </summary>
		KOAS = 1,
		[Description("SABU")] SABU = 2
	}
}
