/*
 * Registers the export as an external program in GEObüro, tells the user and then exits the
 * application. Whether command-line parameters exist decides the target: with them, both the
 * integration and the integration check go through the database; without them, the registry is
 * written and IsIntegrated always reports false. The manager and the communicator are Lazy, so
 * they are only created when first used.
 */
using System;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.IO;
using VELVORA.AuftragsexportSNExport.Contracts;
using VELVORA.Core.Contracts;

namespace VELVORA.AuftragsexportSN.Controller
{
    public class GEObüroIntegrationController(Lazy<IAuftragsexportSNExternesProgrammManager> externeProgrammeManager,
                                             Lazy<IUserCommunicator> userCommunicator,
                                             CommandLineParameter commandLineParameter,
                                             IApplicationExitController applicationExitController) : Contracts.IGEObüroIntegrationController
    {
        private readonly Lazy<IAuftragsexportSNExternesProgrammManager> externeProgrammeManager = externeProgrammeManager;
        private readonly Lazy<IUserCommunicator> userCommunicator = userCommunicator;
        private readonly CommandLineParameter commandLineParameter = commandLineParameter;
        private IApplicationExitController applicationExitController = applicationExitController;

        public void AddToExterneProgramme()
        {
            // An already integrated program returns here without exiting, so the wizard keeps
            // running.
            if (IsIntegrated())
            {
                return; //nothing more todo - program is already integrated
            }

            Integrate();
            ShowInfoForIntegration();
            // Exit runs only after the Info call returns, so the success message is issued before
            // the application ends.
            applicationExitController.Exit();
        }

        private void Integrate()
        {
            // Database and registry are exclusive: the early return keeps the registry from also
            // being written when parameters exist.
            if (ShouldIntegrateInDatabase())
            {
                IntegrateIntoDatabase();
                return;
            }
            IntegrateIntoRegistry();
        }

        private bool ShouldIntegrateInDatabase()
        {
            return commandLineParameter.ExistParameter();
        }

        private void IntegrateIntoDatabase()
        {
            externeProgrammeManager.Value.AddAuftragsexportSNItemToExterneProgrammeInDatabase();
        }

        private void IntegrateIntoRegistry()
        {
            externeProgrammeManager.Value.AddAuftragsexportSNItemToExterneProgrammeInRegistry();
        }

        private void ShowInfoForIntegration()
        {
            userCommunicator.Value.Info("AuftragsexportSN-Export integrieren", "Integration erfolgreich!" + "\n" + "Beim nächsten Start von GEObüro steht der Export im Menü \"Externe Programme\" zur Verfügung.");
        }

        public bool IsIntegrated()
        {
            // Without command-line parameters nothing is checked, so a registry integration is
            // never reported as done and AddToExterneProgramme repeats it, and exits, on every
            // call.
            if (!ShouldIntegrateInDatabase())
                return false;

            return externeProgrammeManager.Value.ExistAuftragsexportSNEintragInDatabase();
        }

    }
}
