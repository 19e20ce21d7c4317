/*
 * Holds one settable boolean flag, KoStatLeistungÜbertragen, for KoStat.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IKoStatLeistungÜbertragen
	{
		#region Properties
		bool KoStatLeistungÜbertragen { get; set; }
		#endregion Properties
	}
}
