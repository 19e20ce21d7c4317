/*
 * Resolves the service date for an invoice booking from a configurable extra order-data field. The
 * field name is read from the export parameters once, at construction. GetDateFrom checks that
 * name, finds the order for the invoice when no order id is given, reads the field's date from the
 * repository and throws when no date is set.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Data;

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
			fieldName = parameter.LeistungsdatumAuftragsdatenfeld;
		}

		public DateTime GetDateFrom(int? auftragsId, int rechnungsId)
		{
			if (string.IsNullOrWhiteSpace(fieldName))
			{
				throw new MissingFieldException("In den GEObüro-Einstellungen wurde kein zus. Auftragsdatenfeld für das Leistungsdatum definiert.");
			}

			// A null, zero or negative order id, e.g. 0, is replaced by the order that the
			// repository finds for rechnungsId.
			if (!auftragsId.HasValue || auftragsId <= 0)
			{
				auftragsId = repository.GetAuftragsId(rechnungsId);
			}

			var datum = repository.GetDateFromAuftrag(auftragsId.Value, fieldName);

			if (!datum.HasValue)
			{
				// The lazy name provider is resolved only here, to name the order in the error
				// text.
				throw new Exception($"In dem zus. Auftragsdatenfeld '{fieldName}' des Auftrags {auftrag.Value.GetNameFrom(auftragsId.Value)} wurde kein Datum festgelegt.");
			}

			return datum.Value;
		}

	}
}
