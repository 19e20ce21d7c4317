/*
 * Exposes DATEV adviser and client numbers, output flags and account-number lengths as get-only
 * properties, so readers cannot change them.
 */
namespace VELVORA.GEObüro.Contracts.IO
{
	/// <summary>
	/// DATEV settings read by the bookings export.
	/// </summary>
	public interface IDatev
	{
		string DatevBeraterNummer { get; }
		string DatevMandantenNummer { get; }
		bool DatevOriginalrechnungsnummerStorno { get; }
		bool DatevStornierungsnummerInBelegfeld2Ausgeben { get; }
		bool Feld12PrintRechnungsnummerText { get; }
		bool DatevLeistungsdatumAusgeben { get; }
		/// <summary>
		/// Both lengths are nullable, so any caller must handle a missing value.
		/// </summary>
		int? SachkontennummernLänge { get; }
		int? Kontonummernlänge { get; }
	}
}
