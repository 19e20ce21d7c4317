/*
 * Returns a service date either from a supplied function or, when none is set, from the invoice
 * date in the repository; the order id is never used.
 */
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.DAL;
using System;

namespace VELVORA.GEObüro.Data
{
    public class LeistungsdatumFromRechnung : ILeistungsdatumProvider
    {
        private readonly Func<DateTime> forceDatum;
        private readonly ILeistungsdatumRepository repository;

        public LeistungsdatumFromRechnung(ILeistungsdatumRepository repository)
        {
            this.repository = repository;
        }
        public LeistungsdatumFromRechnung(Func<DateTime> forceDatum)
        {
            this.forceDatum = forceDatum;
        }

        public System.DateTime GetDateFrom(int? auftragsId, int rechnungsId)
        {
            // A forced-date function takes precedence, and with that constructor no repository is
            // set.
            if (forceDatum != null)
            {
                return forceDatum();
            }

            var datum =  repository?.GetRechnungsDatum(rechnungsId);
            // A missing invoice date raises an InfoException naming the invoice id.
            if (datum is null)
            {
                throw new InfoException($"Zu der RechnungsID {rechnungsId} konnte kein Leistungsdatum ermittelt werden.");
            }
            return datum.Value;
        }
    }
}
