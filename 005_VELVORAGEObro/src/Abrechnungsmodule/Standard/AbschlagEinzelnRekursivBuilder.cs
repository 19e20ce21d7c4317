/*
 * Expands each advance payment and each of its sub-payments into a separate child entry with its
 * own amounts, then orders the whole child list by date.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Linq;

	#endregion Using Directives

	class AbschlagEinzelnRekursivBuilder : VorschussBerechnungsBuilder, IAbschlagsBuilder
	{
		public AbschlagEinzelnRekursivBuilder(VorschussAbschlagBerechnung berechnung)
			: base(berechnung)
		{
		}

		public void Build(List<VorschussAbschlagBerechnung> childList, Dictionary<VorschussAbschlag, IList<VorschussAbschlag>> dict)
		{
			foreach (var vorschussAbschlag in dict)
			{
				var abschlag = vorschussAbschlag.Key;
				AddToChildList(childList, abschlag, abschlag.NettoBetrag,
					abschlag.Umsatzsteuerbetrag, abschlag.UmsatzsteuerbetragNormal,
					abschlag.UmsatzsteuerbetragNormalAlt,
					abschlag.UmsatzsteuerbetragVerringert, abschlag.UmsatzsteuerbetragVerringertAlt);

				foreach (var subAbschlag in vorschussAbschlag.Value)
				{
					AddToChildList(childList, subAbschlag, subAbschlag.NettoBetrag, subAbschlag.Umsatzsteuerbetrag,
						subAbschlag.UmsatzsteuerbetragNormal, subAbschlag.UmsatzsteuerbetragNormalAlt,
						subAbschlag.UmsatzsteuerbetragVerringert, subAbschlag.UmsatzsteuerbetragVerringertAlt);
				}
			}

			// Sorts every entry in childList, including any that were there before this call.
			// OrderBy is stable, so entries with the same date keep their insertion order.
			var neu = childList.OrderBy(o => Convert.ToDateTime(o.Datum)).ToList();
			// Clearing and refilling keeps the caller's list instance, so the caller sees the new
			// order without needing a new reference.
			childList.Clear();
			childList.AddRange(neu);
		}
	}
}
