/*
 * Holds a tri-state flag that can be true, false or null.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IKoStatNurNeueGrenzen
	{
		#region Properties

		bool? KoStatNurNeueGrenzen { get; set; }

		#endregion Properties
	}
}
