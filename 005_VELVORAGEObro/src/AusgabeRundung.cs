/*
 * Two rounding placements: in_Rechnungstabelle as 0 and über_Vorlagenkommando as 1.
 */
using VELVORA.Core.ComponentModel;
using System.ComponentModel;

namespace VELVORA.GEObüro
{
	[TypeConverter(typeof(GenericEnumConverter))]
	public enum AusgabeRundung
	{
		in_Rechnungstabelle = 0,
		über_Vorlagenkommando = 1,
	}
}
