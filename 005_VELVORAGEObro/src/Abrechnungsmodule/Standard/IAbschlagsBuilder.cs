/*
 * Internal builder that takes a target child list and a dictionary grouping VorschussAbschlag
 * items.
 */
using System.Collections.Generic;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	interface IAbschlagsBuilder
	{
		void Build(List<VorschussAbschlagBerechnung> childList, Dictionary<VorschussAbschlag,IList<VorschussAbschlag>> dict);
	}
}
