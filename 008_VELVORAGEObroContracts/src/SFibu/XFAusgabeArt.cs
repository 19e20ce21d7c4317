/*
 * Two choices, _1_5 as 0 and _1_9 as 1, whose Descriptions name the matching version.
 */
using System ;
using System.ComponentModel ;

namespace VELVORA.GEObüro.Contracts.SFibu
{
	[TypeConverter(typeof(VELVORA.Core.ComponentModel.GenericEnumConverter))]
	public enum XFAusgabeArt
	{
		[Description("nach Version 1.5")]
		_1_5,
		[Description("nach Version 1.9")]
		_1_9,
	}
}
