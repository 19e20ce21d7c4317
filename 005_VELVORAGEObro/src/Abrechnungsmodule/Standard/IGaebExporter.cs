/*
 * Exports GAEB data into the LINQ to XML element it is handed.
 */
using System.Xml.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	public interface IGaebExporter
	{
		void Export (XElement xElement);
	}
}
