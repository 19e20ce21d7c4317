/*
 * Single-value variant that holds one settable float, Fodis.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IKoStatFodisNs17
	{
		#region Properties
		float Fodis { get; set; }
		#endregion Properties
	}
}
