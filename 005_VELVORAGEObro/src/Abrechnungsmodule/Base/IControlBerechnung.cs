/*
 * Contract for an object that creates an AbrechnungsartControl for display.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IControlBerechnung
	{
		AbrechnungsartControl CreateControl();
	}
}
