namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Eine Info das hinter einer Rechnungsposition eine NutzungsRechtGebühren steckt
	/// </summary>
	public interface INutzungsRechtInfo
	{
		/// <summary>
		/// Amount of usage-right fees behind one invoice position.
		/// </summary>
		decimal NutzungsRechtInfoBetrag { get; }
	}
}
