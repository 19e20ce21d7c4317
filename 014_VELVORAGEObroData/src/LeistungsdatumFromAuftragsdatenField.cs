/*
 * Reads the service date of an order from a configurable additional order-data field, and finds
 * the order through the invoice when no order id is given.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.DAL;
using System;

namespace VELVORA.GEObüro.Data
{
    public class LeistungsdatumFromAuftragsdatenField : ILeistungsdatumProvider
    {
        private readonly string fieldName;
        private readonly ILeistungsdatumRepository repository;
        private readonly Lazy<INameProvider> auftrag;

        public LeistungsdatumFromAuftragsdatenField(ILeistungsdatumRepository repository, IBuchungsExportParameter parameter, Lazy<INameProvider> auftrag)
        {
            this.auftrag = auftrag;
            this.repository = repository;
            // The field name is copied once here, so it reflects the export parameters at
            // construction time.
            this.fieldName = parameter.LeistungsdatumAuftragsdatenfeld;
        }

        public DateTime GetDateFrom(int? auftragsId, int rechnungsId)
        {
            if (string.IsNullOrWhiteSpace(fieldName))
            {
                throw new System.MissingFieldException($"In den GEObüro-Einstellungen wurde kein zus. Auftragsdatenfeld für das Leistungsdatum definiert.");
            }

            // Null, zero and negative ids all count as missing; e.g. auftragsId 0 with rechnungsId
            // 42 looks up the order of invoice 42.
            if (auftragsId == null || auftragsId <= 0)
            {
                auftragsId = repository.GetAuftragsId(rechnungsId);
            }

            var date = repository.GetDateFromAuftrag(auftragsId.Value, fieldName);
            if (date == null)
            {
                // The lazily created name provider is only touched here, to put a readable order
                // name into the message.
                throw new Exception($"In dem zus. Auftragsdatenfeld '{fieldName}' des Auftrags {auftrag.Value.GetNameFrom(auftragsId.Value)} wurde kein Datum festgelegt.");
            }
            return date.Value;
        }
    }
}
