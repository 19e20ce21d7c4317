/*
 * Adds a calculation chosen by GUID and module ID and returns it. IsAddingAuswahlToList flags that
 * an add is in progress.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
	public interface IAddBerechnung
	{
		#region Properties
		bool IsAddingAuswahlToList { get; set; }
		#endregion Properties

		#region Methods
		AbrechnungsartBerechnung AddBerechnungToList(string guid, int rechnungsmodulID, bool quiet);
		#endregion Methods
	}
}
