/*
 * Lets the user pick documents of an order, given earlier picks and filters, and returns the
 * chosen items.
 */
using System.Collections.Generic;

namespace VELVORA.GEObüro.DokumentAuswahl
{
	public interface IDokumentAuswahlService
	{
		IList<Contracts.Data.IDokumentAuswahlItem> Show(int auftragId, 
			int[] previouslySelectedDokumentIds, string[] filter);
	}
}
