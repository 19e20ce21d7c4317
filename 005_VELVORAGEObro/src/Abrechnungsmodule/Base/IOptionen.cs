/*
 * Options with an Ident that are persisted as XML through GetXml and SetXml.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IOptionen
	{
		string Ident { get; }

		string GetXml();
		void SetXml(string xml);
	}
}
