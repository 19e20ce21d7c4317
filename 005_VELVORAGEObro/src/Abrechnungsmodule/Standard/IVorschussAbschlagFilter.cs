/*
 * Internal filter that groups VorschussAbschlag rows into a dictionary of keys and lists.
 */
using System.Collections.Generic;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	interface IVorschussAbschlagFilter
	{
		Dictionary<VorschussAbschlag, IList<VorschussAbschlag>> Filter(IEnumerable<VorschussAbschlag> rows);
	}
}
