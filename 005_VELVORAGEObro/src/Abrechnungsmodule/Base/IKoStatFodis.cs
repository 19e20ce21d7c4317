/*
 * Exposes two settable float values, Fodis1 and Fodis2, for KoStat.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IKoStatFodis
	{
		#region Properties
		float Fodis1 { get; set; }
		float Fodis2 { get; set; }
		#endregion Properties
	}
}
