/*
 * Internal KoStat settings covering Innen and Außen Mitarbeitergruppen IDs, login, URL and path,
 * plus checks for web, desktop or overall activation.
 */
using static VELVORA.GEObüro.Parameter.GEObüroEinstellungen;

namespace VELVORA.GEObüro.Abrechnungsmodule.KoStat
{
	interface IKoStatKonfiguration
	{
		KoStatMitarbeitergruppenIDs KoStatMitarbeitergruppenInnen { get; set; }
		KoStatMitarbeitergruppenIDs KoStatMitarbeitergruppenAußen { get; set; }
		string KoStatLogin { get; set; }
		string KoStatUrl { get; set; }
		string KoStatPfad { get; set; }

		bool IsKoStatWebAktiv();
		bool IsKoStatDesktopAktiv();
		bool IsKoStatAktiv();
	}
}
