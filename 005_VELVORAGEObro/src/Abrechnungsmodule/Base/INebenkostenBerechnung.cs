/*
 * Exposes a replaceable DataTable for the Nebenkosten of a calculation.
 */
using System.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface INebenkostenBerechnung
	{
		DataTable NebenkostenTable { get; set; }
	}
}
