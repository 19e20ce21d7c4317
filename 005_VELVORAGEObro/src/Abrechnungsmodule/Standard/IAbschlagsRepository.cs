/*
 * Abschlag store that copies its data to another repository and exposes the invoice table. It also
 * checks for data and returns the selected invoice IDs and the rows of the current Kostenträger.
 */
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	public interface IAbschlagsRepository
	{
		void CopyAbschlägeTo(IAbschlagsRepository repository);
		DataTable RechnungsTable { get; }
		bool ExistDatenForKostenträger();
		bool ExistDaten();
		int[] GetAusgewählteRechnungsIds();
		IEnumerable<VorschussAbschlag> GetAusgewählteAbschlagRowsOfCurrentKostenträger();
	}
}
