/*
 * Extends IGebührenPosition with a read-only decimal Zuschlag value.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IZuschlagsPosition:IGebührenPosition
	{
		decimal Zuschlag { get; }
	}
}
