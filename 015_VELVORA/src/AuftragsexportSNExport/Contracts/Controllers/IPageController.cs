/*
 * Maps a wizard page to the page after it or before it.
 */
using VELVORA.AuftragsexportSNExport.Model.Enums;

namespace VELVORA.AuftragsexportSNExport.Contracts.Controllers
{
    public interface IPageController
    {
        WizardPage GetNextPage(WizardPage page);
        WizardPage GetPrevPage(WizardPage page);
    }
}
