/*
 * IntegrateCommand registers the program with GEObüro and is enabled only while the integration
 * controller reports it is not integrated yet. Running it first settles a boolean for
 * AddToExterneProgramme. With database integration the value is false and no question is asked.
 * Otherwise the user chooses between two labelled buttons, and cancelling stops the process
 * without adding anything.
 */
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.Contracts.ViewModels;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using System;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.BL.ViewModels
{
    internal class IntegrateViewModel : IIntegrateViewModel
    {
        private readonly Lazy<IGEObüroIntegrationController> geobüroIntegrationController;
        public DefaultCommand IntegrateCommand { get; }
        private Lazy<IUserCommunicator> userCommunicator;

        public IntegrateViewModel(
            Lazy<IGEObüroIntegrationController> geobüroIntegrationController,
            Lazy<IUserCommunicator> userCommunicator)
        {
            this.userCommunicator = userCommunicator;
            this.geobüroIntegrationController = geobüroIntegrationController;
            IntegrateCommand = new DefaultCommand(
                _ => IntegrateIntoGeobüro(),
                _ => !this.geobüroIntegrationController.Value.IsIntegrated());
        }

        private void IntegrateIntoGeobüro()
        {
            bool? NeueGeobüroVersion = GetGeobüroVersionSelection();

            // Null comes only from a cancelled question, and in that case nothing is added.
            if (NeueGeobüroVersion is not null)
                geobüroIntegrationController.Value.AddToExterneProgramme(NeueGeobüroVersion.Value);
        }

        private bool? GetGeobüroVersionSelection()
        {
            if (geobüroIntegrationController.Value.IsDatabaseIntegration())
                return false;

            return AskForGeobüroVersion();
        }

        private bool? AskForGeobüroVersion()
        {
            // The keys "Yes" and "No" select the standard answers; the values are the texts shown
            // on the buttons.
            Dictionary<object, string> buttons = new()
            {
                { "Yes", "GEObüro 2026 oder neuer" },
                { "No", "GEObüro 2025" }
            };
            bool? neuesGeobüro = userCommunicator.Value.QuestionCancel(
                "GEObüro-Version",
                "Welche GEObüro-Version verwenden Sie?",
                true,
                buttons);

            // The answer is inverted: true becomes false and false becomes true. Null stays null,
            // because ! on a bool? lifts.
            return !neuesGeobüro;
        }
    }
}
