/*
 * Resolves the service date from the date of an order's process (Vorgang) of a configured process
 * type. The type id is read from the export parameters at construction. GetDateFrom rejects a
 * missing or non-positive id, takes the order from the invoice when needed, and throws if the
 * repository finds no matching process.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Data
{
    public class LeistungsdatumFromVorgang : ILeistungsdatumProvider
    {
	    private readonly int? vorgangsartId;
	    private readonly ILeistungsdatumRepository repository;
	    private readonly Lazy<INameProvider> auftrag;
	    private readonly Lazy<INameProvider> vorgangsart;

	    public LeistungsdatumFromVorgang(ILeistungsdatumRepository repository, IBuchungsExportParameter parameter, Lazy<INameProvider> auftrag, Lazy<INameProvider> vorgangsart)
	    {
		    this.vorgangsart = vorgangsart;
		    this.auftrag = auftrag;
		    this.repository = repository;
		    vorgangsartId = parameter.LeistungdatumVorgangsartId;
	    }

	    public DateTime GetDateFrom(int? auftragsId, int rechnungsId)
	    {
		    // The setting is checked on each call rather than in the constructor, so construction
		    // succeeds without it and only a date request fails.
		    if (!vorgangsartId.HasValue || vorgangsartId <= 0)
		    {
                throw new Exception("In den GEObüro-Einstellungen wurde keine Vorgangsart für das Leistungsdatum definiert.");
		    }

			// A null, zero or negative order id falls back to the order of the invoice
			// rechnungsId.
			if (!auftragsId.HasValue || auftragsId <= 0)
			{
				auftragsId = repository.GetAuftragsId(rechnungsId);
			}

			var datum = repository.GetVorgangsDatum(auftragsId.Value, vorgangsartId.Value);

			if (!datum.HasValue)
			{
				// Both lazy name providers are resolved only on this error path.
				throw new Exception($"Es wurde kein Vorgang mit der Vorgangsart '{vorgangsart.Value.GetNameFrom(vorgangsartId.Value)}' im Auftrag ({auftrag.Value.GetNameFrom(auftragsId.Value)}) gefunden.");
			}

			return datum.Value;
	    }
    }
}
