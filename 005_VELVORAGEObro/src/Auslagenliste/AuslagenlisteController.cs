using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using System;

namespace VELVORA.GEObüro.Auslagenliste
{
    /// <summary>
    /// Controller of the expense list. Saving prints the list (see the view model); afterwards the
    /// expenses shown are marked as evaluated, in the same transaction, so they leave the list.
    /// </summary>
    public class AuslagenlisteController : DefaultController
    {
        private AuslagenlisteRepository AuslagenlisteRepository => (AuslagenlisteRepository)Repository;

        public AuslagenlisteController(AuslagenlisteRepository repository, Lazy<IReportGenerator> reportGenerator = null)
            : base(repository, reportGenerator)
        {
        }

        protected override void AfterSave()
        {
            base.AfterSave();
            AuslagenlisteRepository.MarkNebenkostenAusgewertet(AuslagenlisteRepository.GetAllIds());
        }
    }
}
