/*
 * Holds a settable tri-state nullable boolean, KoStatÖrtlicherGrenztermin.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IKoStatÖrtlicherGrenztermin
	{
		#region Properties
		bool? KoStatÖrtlicherGrenztermin { get; set; }
		#endregion Properties
	}
}
