/*
 * Moves between wizard pages by their numeric enum values, kept within 1 to 5.
 */
using System;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.Model.Enums;

namespace VELVORA.AuftragsexportSNExport.BL.Controllers
{
    internal class PageController : IPageController
    {
        public WizardPage GetNextPage(WizardPage page)
        {
            return CalcNextPage(page);
        }

        public WizardPage CalcNextPage(WizardPage page)
        {
            // Page 2 gives 3, and page 5 stays 5 because of the upper bound.
            return (WizardPage)Math.Min(5, (int)page + 1);
        }

        public WizardPage GetPrevPage(WizardPage page)
        {
            return CalcPrevPage(page);
        }

        private WizardPage CalcPrevPage(WizardPage page)
        {
            // Page 1 stays 1, and page 3 gives 2.
            return (WizardPage)Math.Max(1, (int)page - 1);
        }
    }
}
