/*
 * Adds up the net amount and the VAT amounts, in total and per rate, of every advance payment in
 * the dictionary together with the payments listed under it. It passes the totals to
 * AddToChildList as a single entry with no data row.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	internal class AbschlagsZusammenfassungBuilder : VorschussBerechnungsBuilder, IAbschlagsBuilder
	{
		public AbschlagsZusammenfassungBuilder(VorschussAbschlagBerechnung berechnung) : base(berechnung)
		{
		}

		/// <summary>
		/// Each key and each entry of its value list counts once; only the grand totals are kept,
		/// not the grouping, and UmsatzsteuerbetragSonstige is not summed.
		/// </summary>
		public void Build(List<VorschussAbschlagBerechnung> childList, Dictionary<VorschussAbschlag, IList<VorschussAbschlag>> dict)
		{
			decimal nettoBetrag = 0;
			decimal umsatzsteuerBetrag = 0;
			decimal umsatzsteuerbetragNormal = 0;
			decimal umsatzsteuerbetragNormalAlt = 0;
			decimal umsatzsteuerbetragVerringert = 0;
			decimal umsatzsteuerbetragVerringertAlt = 0;

			foreach (var pair in dict)
			{
				nettoBetrag += pair.Key.NettoBetrag;
				umsatzsteuerBetrag += pair.Key.Umsatzsteuerbetrag;
				umsatzsteuerbetragNormal += pair.Key.UmsatzsteuerbetragNormal;
				umsatzsteuerbetragNormalAlt += pair.Key.UmsatzsteuerbetragNormalAlt;
				umsatzsteuerbetragVerringert += pair.Key.UmsatzsteuerbetragVerringert;
				umsatzsteuerbetragVerringertAlt += pair.Key.UmsatzsteuerbetragVerringertAlt;

				foreach (var item in pair.Value)
				{
					nettoBetrag += item.NettoBetrag;
					umsatzsteuerBetrag += item.Umsatzsteuerbetrag;
					umsatzsteuerbetragNormal += item.UmsatzsteuerbetragNormal;
					umsatzsteuerbetragNormalAlt += item.UmsatzsteuerbetragNormalAlt;
					umsatzsteuerbetragVerringert += item.UmsatzsteuerbetragVerringert;
					umsatzsteuerbetragVerringertAlt += item.UmsatzsteuerbetragVerringertAlt;
				}
			}

			// Passes a null DataRow because the totals are not taken from any single table row.
			this.AddToChildList(childList, (DataRow)null, nettoBetrag, umsatzsteuerBetrag, umsatzsteuerbetragNormal,
				umsatzsteuerbetragNormalAlt, umsatzsteuerbetragVerringert, umsatzsteuerbetragVerringertAlt);
		}

	}
}
