/*
 * A fee line that exposes a float count and a decimal fee amount.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IGebührenPosition
	{
		float Anzahl { get; }

		decimal Gebühr { get; }
	}
}
