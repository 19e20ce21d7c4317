/*
 * Generic generator whose Generate method returns an array of T output positions.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IPositionsAusgabeGenerator<T>
	{
		T[] Generate();
	}
}
