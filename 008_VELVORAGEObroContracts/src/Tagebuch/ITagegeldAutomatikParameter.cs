/*
 * Three read-write float settings, two read-only nullable decimals, and a bool method,
 * IsTagegeldAutomatikAktiv.
 */
namespace VELVORA.GEObüro.Contracts.Tagebuch
{
	public interface ITagegeldAutomatikParameter
	{
		float Tagebuch_Abfahrt { get ; set ; }

		float Tagebuch_Rückkehr { get ; set ; }

		float MinStundenMehrtägigesTageGeld { get ; set ; }

		decimal? TagegeldJeStdSteuerfrei { get ; }

		decimal? TagegeldJeStdSteuerpflichtig { get ; }

		bool IsTagegeldAutomatikAktiv() ;
	}
}
