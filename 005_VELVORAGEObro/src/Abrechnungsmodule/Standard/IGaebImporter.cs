/*
 * Imports GAEB data from the LINQ to XML element it is handed.
 */
using System.Xml.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	public interface IGaebImporter
	{
		void Import(XElement xElement);
	}
}
