/*
 * An article line with a float quantity and a decimal unit price.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
	public interface IArtikel
	{
		#region Properties
		float Anzahl { get; }
		decimal Einzelpreis { get; }
		#endregion Properties
	}
}
