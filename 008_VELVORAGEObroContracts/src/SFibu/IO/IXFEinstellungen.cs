/*
 * Repeats the five members of IHHEinstellungen and adds four strings, a nullable int AGS and an
 * XFAusgabeArt choice.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
	public interface IXFEinstellungen
	{
		string UstKennung { get ; set ; }

		string Konto { get ; set ; }

		string Produkt { get ; set ; }

		object Empfänger { get ; set ; }

		string PkVorsatz { get ; set ; }

		string Gkz { get ; set ; }

		string Dateiname { get ; set ; }

		string Verwendungszweck { get ; set ; }

		string Buchungstext { get ; set ; }

		int? AGS { get ; set ; }

		/// <summary>
		/// Defaults to _1_5, value 0.
		/// </summary>
		XFAusgabeArt AusgabeArt { get ; set ; }
	}
}
