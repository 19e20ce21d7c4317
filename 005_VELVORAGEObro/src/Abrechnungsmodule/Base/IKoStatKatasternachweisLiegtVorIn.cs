/*
 * Holds one settable KoStat.Data Art_Kataster value for a calculation.
 */
using KoStat.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IKoStatKatasternachweisLiegtVorIn
	{
		#region Properties
		Art_Kataster KoStatKatasternachweisLiegtVorIn { get; set; }
		#endregion Properties
	}
}
