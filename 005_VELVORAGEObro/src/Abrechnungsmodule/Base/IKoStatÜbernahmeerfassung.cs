/*
 * Holds one settable float value named Übernahmeerfassung.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IKoStatÜbernahmeerfassung
	{
		#region Properties
		float Übernahmeerfassung { get; set; }
		#endregion Properties
	}
}
