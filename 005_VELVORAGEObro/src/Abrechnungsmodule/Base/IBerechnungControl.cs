/*
 * Lets a control be handed the AbrechnungsartBerechnung it works on.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IBerechnungControl
	{
		void SetBerechnung(AbrechnungsartBerechnung berechnung);
	}
}
