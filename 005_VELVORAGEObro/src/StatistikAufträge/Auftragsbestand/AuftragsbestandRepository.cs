/*
 * Data table repository for the order stock statistics. SetQueryParameter writes the date and euro
 * flag onto the injected AuftragsbestandQuery, where they take effect the next time its SELECT
 * text is built.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;

namespace VELVORA.GEObüro.StatistikAufträge.Auftragsbestand
{
    public class AuftragsbestandRepository : DataTableRepository
    {
        private AuftragsbestandQuery AuftragsbestandQuery => (AuftragsbestandQuery)Query;

        public AuftragsbestandRepository(IDbConnector connector, AuftragsbestandQuery query)
            : base(connector, query)
        {
        }

        public void SetQueryParameter(DateTime dayAfterStichtag, bool showEuro)
        {
            AuftragsbestandQuery.DayAfterStichtag = dayAfterStichtag;
            AuftragsbestandQuery.ShowEuro = showEuro;
        }
    }
}
