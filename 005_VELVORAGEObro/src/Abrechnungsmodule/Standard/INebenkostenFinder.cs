/*
 * Internal lookup that returns a NebenkostenBerechnung and a GUID string.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	internal interface INebenkostenFinder
	{
		NebenkostenBerechnung Find();
		string GetGuid();
	}
}
