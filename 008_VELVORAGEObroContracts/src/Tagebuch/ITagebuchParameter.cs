/*
 * Extends ITagegeldAutomatikParameter with read-write settings: mostly floats and flags, one int,
 * a nullable float StundenProTag and a TAGEEINGABESPERREN choice.
 */
namespace VELVORA.GEObüro.Contracts.Tagebuch
{
	public interface ITagebuchParameter : ITagegeldAutomatikParameter
	{
		float? StundenProTag { get ; set ; }

		/// <summary>
		/// TAGEEINGABESPERREN starts at 1, so an unset value of 0 matches none of its named
		/// members.
		/// </summary>
		TAGEEINGABESPERREN TageEingabeSperren { get ; set ; }

		bool TageZukunftWarnung { get ; set ; }

		bool TageAutoComplete { get ; set ; }

		bool Urlaubstundenweise { get ; set ; }

		int Tagebuchsperre { get ; set ; }

		float Fehlstundentoleranz { get ; set ; }

		bool AuftragsMitarbeiterstundenTrennen { get ; set ; }

		bool TagezeileUhrzeit { get ; set ; }

		float FeiertagsAufschlag { get ; set ; }

		float UeberstundenToleranz { get ; set ; }

		float NachtzeitBis { get ; set ; }

		float NachtzeitVon { get ; set ; }
	}
}
