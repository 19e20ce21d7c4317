/*
 * Turns each advance payment into one child entry whose net and tax amounts are the payment's own
 * plus the sum over its sub-payments. Unlike the recursive builder, it leaves the child list in
 * insertion order.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	#region Using Directives

	using System.Collections.Generic;
	using System.Linq;

	#endregion Using Directives

	class AbschlagsEinzelBuilder : VorschussBerechnungsBuilder, IAbschlagsBuilder
	{
		public AbschlagsEinzelBuilder(VorschussAbschlagBerechnung berechnung)
			: base(berechnung)
		{
		}

		public void Build(List<VorschussAbschlagBerechnung> childList, Dictionary<VorschussAbschlag, IList<VorschussAbschlag>> dict)
		{
			foreach (var keyValuePair in dict)
			{
				var abschlag = keyValuePair.Key;
				// This query is deferred, so each of the six Sum calls below runs the projection
				// over the sub-payments again.
				var subBeträge = keyValuePair.Value.Select(subAbschlag => new
				{
					netto = subAbschlag.NettoBetrag,
					ust = subAbschlag.Umsatzsteuerbetrag,
					ustNormal = subAbschlag.UmsatzsteuerbetragNormal,
					ustNormalAlt = subAbschlag.UmsatzsteuerbetragNormalAlt,
					ustVerringert = subAbschlag.UmsatzsteuerbetragVerringert,
					ustVerringertAlt = subAbschlag.UmsatzsteuerbetragVerringertAlt
				});

				// A payment with no sub-payments keeps only its own amounts, because Sum over an
				// empty sequence is zero. For example, netto 100 with sub-payments of 20 and 30
				// gives 150.
				var netto = abschlag.NettoBetrag + subBeträge.Sum(betrag => betrag.netto);
				var ust = abschlag.Umsatzsteuerbetrag + subBeträge.Sum(betrag => betrag.ust);
				var ustNormal = abschlag.UmsatzsteuerbetragNormal + subBeträge.Sum(betrag => betrag.ustNormal);
				var ustNormalAlt = abschlag.UmsatzsteuerbetragNormalAlt + subBeträge.Sum(betrag => betrag.ustNormalAlt);
				var ustVerringert = abschlag.UmsatzsteuerbetragVerringert + subBeträge.Sum(betrag => betrag.ustVerringert);
				var ustVerringertAlt = abschlag.UmsatzsteuerbetragVerringertAlt + subBeträge.Sum(betrag => betrag.ustVerringertAlt);
				AddToChildList(childList, abschlag, netto, ust, ustNormal, ustNormalAlt, ustVerringert, ustVerringertAlt);
			}
		}
	}
}
