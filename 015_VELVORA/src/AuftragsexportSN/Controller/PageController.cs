/*
 * Computes neighbouring wizard pages by integer arithmetic on WizardPage, clamped between Start
 * and PortalSnExport.
 */
using System;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Enums;

namespace VELVORA.AuftragsexportSN.Controller
{
    internal class PageController : IPageController
    {
        public WizardPage GetNextPage(WizardPage page) => CalcNextPage(page);

        public WizardPage CalcNextPage(WizardPage page)
        {
            // For example, from Ansätze (4) the next page is 5, and from PortalSnExport (5) or
            // ProgrammEnde (6) the result stays 5.
            return (WizardPage)Math.Min((int)WizardPage.PortalSnExport, (int)page + 1);
        }

        public WizardPage GetPrevPage(WizardPage page) => CalcPrevPage(page);

        private WizardPage CalcPrevPage(WizardPage page)
        {
            // From Start (1) or None (0) the result stays Start, since max(1, 0) and max(1, -1)
            // are both 1.
            return (WizardPage)Math.Max((int)WizardPage.Start, (int)page - 1);
        }
    }
}
