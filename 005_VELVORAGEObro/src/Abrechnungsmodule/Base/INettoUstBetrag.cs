/*
 * Internal-only contract that exposes a decimal net amount and a decimal Ust amount.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	interface INettoUstBetrag
	{
		decimal UstBetrag { get; }
		decimal NettoBetrag { get; }
	}
}
