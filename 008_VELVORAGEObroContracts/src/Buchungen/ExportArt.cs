/*
 * Enum of export kinds; each value carries a Description text and converts through
 * GenericEnumConverter.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts.Buchungen
{
	[TypeConverter(typeof(GenericEnumConverter))]
	public enum ExportArt
	{
		[Description("Rechnungen")]
		Rechnungen,
		[Description("Eingangsrechnungen")]
		Eingangsrechnungen,
		[Description("Kontoauszüge")]
		Kontoauszüge
	}
}
