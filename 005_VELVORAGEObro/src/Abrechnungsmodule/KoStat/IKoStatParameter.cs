/*
 * Supplies KoStat with the Auftragsnummer, Ansatz configuration and ID, calculations, desktop
 * path, output and ÖRF module. It also offers existence checks for KO and KoStat calculations.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.KoStat
{
	public interface IKoStatParameter
	{
		IAbrechnungsmodul GetÖRFModul();
		string AuftragsNummer { get; }
		AnsatzKonfigurationen AnsatzKonfigurationen { get; }
		AbrechnungsartBerechnung[] Berechnungen { get; }
		string KoStatDesktopPfad { get; }

		RechnungsAusgabe Ausgabe { get; }

		int AnsatzId { get; }

		bool ExistKOBerechnung();
		bool ExistKOStatBerechnung();
	}
}
