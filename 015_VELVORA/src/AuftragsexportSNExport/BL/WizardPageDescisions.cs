/*
 * Answers the export wizard's navigation questions: whether the user may leave a page, and whether
 * additional data has to be created. Only the GEObüroIntegration and Ansätze pages are gated, and
 * every other page may always be left. The Ansätze check reads the list held by the shared
 * IAnsatzViewModel, so it reflects whatever that view model last loaded.
 */
using System;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.Contracts.ViewModels;
using VELVORA.AuftragsexportSNExport.Model.Enums;
namespace VELVORA.AuftragsexportSNExport.BL
{
    internal class WizardPageDescisions
    {
        private readonly Lazy<IGEObüroIntegrationController> geobüroIntegrationController;
        private readonly Lazy<IAnsatzController> ansatzController;
        private readonly Lazy<IAnsatzViewModel> ansatzViewModel;
        private readonly Lazy<IZusätzlichedatenController> zusätzlichedatenController;
        public WizardPageDescisions(
            Lazy<IGEObüroIntegrationController> gEObüroIntegrationController,
            Lazy<IAnsatzController> ansatzController,
            Lazy<IAnsatzViewModel> ansatzViewModel,
            Lazy<IZusätzlichedatenController> zusätzlichedatenController)
        {
            geobüroIntegrationController = gEObüroIntegrationController;
            this.ansatzController = ansatzController;
            this.ansatzViewModel = ansatzViewModel;
            this.zusätzlichedatenController = zusätzlichedatenController;
        }

        /// <summary>
        /// For example, leaving WizardPage.Ansätze returns false while the controller reports no
        /// selection among the loaded Ansätze.
        /// </summary>
        public bool IsAllowedToLeaveThePage(WizardPage wizardPage)
        {
            switch (wizardPage)
            {
                case WizardPage.GEObüroIntegration:
                    return IsIntegrationActive();
                case WizardPage.Ansätze:
                    return IsAnsatzSelected();
            }

            // Any other WizardPage value passes without a check.
            return true;
        }

        private bool IsIntegrationActive()
        {
            return geobüroIntegrationController.Value.IsIntegrated();
        }

        private bool IsAnsatzSelected()
        {
            // Leaving the Ansätze page requires the controller to return a non-null selection from
            // the list currently held by the shared view model. That list is null after the
            // selected Auftrag id changes and before InitAnsätze runs again.
            return ansatzController.Value.GetSelectedAnsätzeOrNull(ansatzViewModel.Value.Ansätze) != null;
        }

        /// <summary>
        /// The flag is passed through unchanged, and the controller alone makes the decision.
        /// </summary>
        public bool IsZusätzlicheDatenCreationRequired(bool dialogNichtMehrAnzeigen)
        {
            return zusätzlichedatenController.Value.IsZusätzlicheDatenCreationRequired(dialogNichtMehrAnzeigen);
        }
    }
}
