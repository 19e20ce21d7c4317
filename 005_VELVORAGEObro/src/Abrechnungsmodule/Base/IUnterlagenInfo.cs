namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Eine Info das hinter einer Rechnungsposition eine UnterlagenGebühren steckt
	/// </summary>
	public interface IUnterlagenInfo
	{
		/// <summary>
		/// Amount of document fees behind one invoice position.
		/// </summary>
		decimal UnterlagenInfoBetrag { get; }
	}
}
