/*
 * Two enums that choose the Fibu output format and the FibuVerfahren.
 */
namespace VELVORA.GEObüro.Contracts.Buchungen
{
	public enum FibuFormat
	{
		ASCII,
		Datev,
		EuroFIBU,
		Lexware
	}
	public enum FibuVerfahren
	{
		EinnahmenÜberschuss,
		Bilanzierung
	}
}
