namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Marks a calculation that may be billed under the standard module instead of its own fee
	/// module; the ÖRF check is then chosen per line item.
	/// </summary>
	public interface IVariableÖrfPrüfung
	{
	}
}
