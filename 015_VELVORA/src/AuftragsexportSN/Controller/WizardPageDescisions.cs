/*
 * Decides whether the wizard may leave a page: the GEObüro integration page needs a completed
 * integration, the Ansätze page needs a non-null selection from the view model's Ansätze, and
 * every other page is always allowed. All dependencies are Lazy, so they are only resolved when
 * one of those two pages is checked.
 */
using System;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Enums;

namespace VELVORA.AuftragsexportSN.Controller
{
    internal class WizardPageDescisions(Lazy<Contracts.IGEObüroIntegrationController> gEObüroIntegrationController,
                                        Lazy<Contracts.IAnsatzController> ansatzController,
                                        Lazy<Contracts.IMainViewModel> mainViewModel)
    {
        private readonly Lazy<Contracts.IGEObüroIntegrationController> geobüroIntegrationController = gEObüroIntegrationController;
        private Lazy<Contracts.IAnsatzController> ansatzController = ansatzController;
        private readonly Lazy<Contracts.IMainViewModel> mainViewModel = mainViewModel;

        public bool IsAllowedToLeaveThePage(WizardPage wizardPage)
        {
            return wizardPage switch
            {
                WizardPage.GEObüroIntegration => IsIntegrationActive(),
                WizardPage.Ansätze => IsAnsatzSelected(),
                _ => true,
            };
        }

        private bool IsIntegrationActive()
        {
            return geobüroIntegrationController.Value.IsIntegrated();
        }

        private bool IsAnsatzSelected()
        {
            // Only null counts as no selection, so an empty but non-null result still lets the
            // page be left.
            return ansatzController.Value.GetSelectedAnsätzeOrNull(mainViewModel.Value.Ansätze) != null;
        }
    }
}
