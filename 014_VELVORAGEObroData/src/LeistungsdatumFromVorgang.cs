/*
 * Takes the service date from a process of a configured process type within an order, and finds
 * the order through the invoice when needed. The configured process-type id is checked before any
 * database access, and the two lazy name providers are only used to build the error message when
 * no such process exists.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.DAL;
using System;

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
            // Copied at construction; a null, zero or negative value makes every call of
            // GetDateFrom throw.
            vorgangsartId = parameter.LeistungdatumVorgangsartId;
        }

        public DateTime GetDateFrom(int? auftragsId, int rechnungsId)
        {
            if (vorgangsartId == null || vorgangsartId <= 0)
            {
                throw new Exception($"In den GEObüro-Einstellungen wurde keine Vorgangsart für das Leistungsdatum definiert.");
            }

            // Ids of null or up to zero mean the order is looked up from the invoice id.
            if (auftragsId == null || auftragsId <= 0)
            {
                auftragsId = repository.GetAuftragsId(rechnungsId);
            }

            var date = repository.GetVorgangsDatum(auftragsId.Value, vorgangsartId.Value);
            if (date == null)
            {
             throw new Exception($"Es wurde kein Vorgang mit der Vorgangsart '{vorgangsart.Value.GetNameFrom(vorgangsartId.Value)}' im Auftrag ({auftrag.Value.GetNameFrom(auftragsId.Value)}) gefunden.");
            }
            return date.Value;
        }
    }
}
