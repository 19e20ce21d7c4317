/*
 * Passes the order stock query parameters to the repository. The date handed on is the day after
 * Stichtag, so day 10 becomes day 11. The query compares dates with "<", which keeps entries on
 * the Stichtag itself.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.GEObüro.StatistikAufträge.Auftragsbestand
{
    public class AuftragsbestandController : DefaultController
    {
        private AuftragsbestandRepository AuftragsbestandRepository =>
            (AuftragsbestandRepository)Repository;

        public AuftragsbestandController(AuftragsbestandRepository repository, Lazy<IReportGenerator> reportGenerator)
            : base(repository, reportGenerator)
        {
        }

        public void SetQueryParameter(DateTime stichtag, bool showEuro)
        {
            var dayAfterStichtag = stichtag.AddDays(1);
            AuftragsbestandRepository.SetQueryParameter(dayAfterStichtag, showEuro);
        }
    }
}
