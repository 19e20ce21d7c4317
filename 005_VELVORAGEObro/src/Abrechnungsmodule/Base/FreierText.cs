/*
 * A free-text position whose count is set to 1 on first article-master initialisation; a refresh
 * leaves the count unchanged.
 */
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class FreierText : EinzelPositionsBerechnung, IEmptyControlBerechnung
	{
		protected override void initArtikelstamm(System.Guid abrechnungsartGuid, bool refresh)
		{
			base.initArtikelstamm(abrechnungsartGuid, refresh);
			if (!refresh)
				Anzahl = 1;
		}
	}

}
