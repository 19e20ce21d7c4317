/*
 * Holds one settable decimal amount named Betrag for a calculation.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IVuInfoBerechnung
	{
		decimal Betrag { get; set; }
	}
}
