/*
 * Declares stepping forward and back through the WizardPage sequence from a given page.
 */
using VELVORA.AuftragsexportSN.Enums;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IPageController
    {
        WizardPage GetNextPage(WizardPage page);
        WizardPage GetPrevPage(WizardPage page);
    }
}
