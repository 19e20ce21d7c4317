/*
 * Builds a validator bound to one given AbrechnungsartBerechnung instance.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IAbrechnungsartValidatorFactory
	{
		IAbrechnungsartValidator CreateValidator(AbrechnungsartBerechnung berechnung);
	}
}
