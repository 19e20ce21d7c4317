/*
 * Holds one settable integer value, KoStatGrenzpunkte, for KoStat.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IKoStatGrenzpunkte
	{
		#region Properties
		int KoStatGrenzpunkte { get; set; }
		#endregion Properties
	}
}
