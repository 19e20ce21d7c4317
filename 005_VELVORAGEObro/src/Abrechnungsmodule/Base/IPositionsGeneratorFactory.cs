/*
 * Creates an IPositionsGenerator without taking any parameters.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IPositionsGeneratorFactory
	{
		IPositionsGenerator CreatePositionsGenerator();
	}
}
