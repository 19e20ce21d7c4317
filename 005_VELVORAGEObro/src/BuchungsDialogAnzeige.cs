/*
 * When the booking dialog shows: Nie, Nur_bei_offenen_Buchungen or Immer, numbered 0 to 2.
 */
using VELVORA.Core.ComponentModel;
using System.ComponentModel;

namespace VELVORA.GEObüro
{
	[TypeConverter(typeof(GenericEnumConverter))]
	public enum BuchungsDialogAnzeige
	{
		Nie = 0,
		Nur_bei_offenen_Buchungen = 1,
		Immer = 2,
	}
}
