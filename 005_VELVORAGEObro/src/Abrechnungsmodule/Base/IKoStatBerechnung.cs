/*
 * KoStat contract with settable Aussen and Innen time position lists, a data existence check, and
 * factories for KoStat data and a factor-based Zeitaufwand.
 */
using KoStat.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IKoStatBerechnung
	{
		List<ZeitabrechnungsPosition> KoStatZeitabrechnungAussen { get; set; }
		List<ZeitabrechnungsPosition> KoStatZeitabrechnungInnen { get; set; }

		bool ExistKoStatDaten();
		AbrechnungsartBaseDefault[] CreateKoStatDaten();

		IZeitaufwand CreateKoStatZeitaufwand(int aufteilungsFaktor);
	}
}
