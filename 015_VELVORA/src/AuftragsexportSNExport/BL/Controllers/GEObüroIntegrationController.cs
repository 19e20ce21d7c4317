/*
 * Adds the export as an entry in GEObüro's "Externe Programme" menu, informs the user and then
 * ends the application. The entry goes into the database when the command-line parameter exists
 * and into the registry otherwise. In the registry case, the caller's flag picks the 2025 or 2026
 * variant. Only the database case is checked for an existing entry, so the registry entry is
 * written again on every call.
 */
using System;
using VELVORA.AuftragsexportSNExport.Config.IO;
using VELVORA.AuftragsexportSNExport.Contracts;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.Core.Contracts;

namespace VELVORA.AuftragsexportSNExport.BL.Controllers
{
    public class GEObüroIntegrationController : IGEObüroIntegrationController
    {
        private readonly IApplicationExitService applicationExitController;
        private readonly Lazy<IAuftragsexportSNExternesProgrammService> externeProgrammeManager;
        private readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly CommandLineParameter commandLineParameter;

        public GEObüroIntegrationController(Lazy<IAuftragsexportSNExternesProgrammService> externeProgrammeManager,
            Lazy<IUserCommunicator> userCommunicator, CommandLineParameter commandLineParameter, IApplicationExitService applicationExitController)
        {
            this.commandLineParameter = commandLineParameter;
            this.externeProgrammeManager = externeProgrammeManager;
            this.userCommunicator = userCommunicator;
            this.applicationExitController = applicationExitController;
        }

        public void AddToExterneProgramme(bool isGeobüroOlderThan2026)
        {
            // The early return skips the message and the exit when the database entry already
            // exists.
            if (IsIntegrated()) return;

            Integrate(isGeobüroOlderThan2026);
            ShowInfoForIntegration();

            // The exit comes after the message so the user sees the result before the application
            // closes.
            applicationExitController.Exit(0);
        }

        private void Integrate(bool isGeobüroOlderThan2026)
        {
            if (ShouldIntegrateInDatabase())
            {
                IntegrateIntoDatabase();
                return;
            }
            IntegrateIntoRegistry(isGeobüroOlderThan2026);
        }

        private bool ShouldIntegrateInDatabase()
        {
            return commandLineParameter.ExistParameter();
        }

        private void IntegrateIntoDatabase()
        {
            externeProgrammeManager.Value.AddAuftragsexportSNItemToExterneProgrammeInDatabase();
        }

        private void IntegrateIntoRegistry(bool isGeobüroOlderThan2026)
        {
            if (isGeobüroOlderThan2026)
            {
                externeProgrammeManager.Value.AddAuftragsexportSNItemToExterneProgrammeInRegistry2025();
                return;
            }
            externeProgrammeManager.Value.AddAuftragsexportSNItemToExterneProgrammeInRegistry2026();
        }
        
        public bool IsDatabaseIntegration()
        {
            return ShouldIntegrateInDatabase();
        }

        private void ShowInfoForIntegration()
        {
            userCommunicator.Value.Info("AuftragsexportSN-Export integrieren",
                "Integration erfolgreich!\nBeim nächsten Start von GEObüro steht der Export im Menü \"Externe Programme\" zur Verfügung.");
        }

        public bool IsIntegrated()
        {
            // Without the command-line parameter this reports false, even when a registry entry
            // was written earlier.
            if (!ShouldIntegrateInDatabase()) return false;
            return externeProgrammeManager.Value.ExistAuftragsexportSNEintragInDatabase();
        }
    }
}
