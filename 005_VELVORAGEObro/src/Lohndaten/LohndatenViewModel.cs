/*
 * Runs the Lohndaten export from two commands, and both first require an export format to be
 * configured. Preview exports without asking. Export asks for confirmation, exports, updates the
 * booking flag through the controller, reports the returned count and reloads the grid. The
 * configured format decides the path: LO_IMP writes the file through the controller. Any other
 * format prints the grid with DoPapierExport raised, so that LohndatenReport writes the
 * paper-export layout.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using System;

namespace VELVORA.GEObüro.Lohndaten
{
    public class LohndatenViewModel : GridViewModel
    {
        /// <summary>
        /// Read by LohndatenReport.WriteReport while the grid is printed; DoExport raises it just
        /// around the print call.
        /// </summary>
        private bool doPapierExport;

        private readonly Func<Parameter.GEObüroEinstellungen.LohnexportEnum> GetLohn;
        private readonly ISettingsUI settingsUI;

        private LohndatenController LohndatenController => (LohndatenController)Controller;

        public DefaultCommand ExportCommand { get; }
        public DefaultCommand VoransichtCommand { get; }

        public bool DoPapierExport
        {
            get
            {
                return doPapierExport;
            }
        }

        public LohndatenViewModel(LohndatenController controller, IMergeService mergeService, Lazy<IUserCommunicator> userCommunicator, Func<Parameter.GEObüroEinstellungen.LohnexportEnum> GetLohn, ISettingsUI settingsUI, [KeyFilter(Zugriffsrechte.Lohndaten)] IGBZugriffsrecht zugriffsrecht, IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
            ExportCommand = new DefaultCommand(o =>
            {
                Export();
            });
            VoransichtCommand = new DefaultCommand(o => Voransicht());
            this.GetLohn = GetLohn;
            this.settingsUI = settingsUI;
        }

        private void Voransicht()
        {
            if (CheckFormat())
            {
                DoExport(true);
            }
        }

        private void Export()
        {
            if (!CheckFormat())
                return;

            if (!AskExport())
                return;

            // The booking flag is updated only on a confirmed, non-preview export, so a preview
            // leaves the data as it was and can be repeated.
            DoExport(false);

            var anzahl = LohndatenController.UpdateBuchenFlag();
            userCommunicator.Value.Info("Lohndaten", $"{anzahl} Datensätze wurden exportiert.");

            // Reloads so that the grid reflects the rows touched by the flag update.
            LoadCommand.Execute(null);
        }

        private void DoExport(bool voransicht)
        {
            if (GetLohn() == Parameter.GEObüroEinstellungen.LohnexportEnum.LO_IMP)
            {                
                LohndatenController.LoImpExport(voransicht);
            }
            else
            {
                doPapierExport = true;
                // The preview flag travels as the print command's parameter.
                PrintCommand.Execute(voransicht);
                doPapierExport = false;
            }
        }

        private bool AskExport()
        {
            return userCommunicator.Value.Question("Lohndaten", "Wirklich exportieren?");
        }

        private bool CheckFormat()
        {
            bool succeeded = true;
            // Keine means no format is set; the settings dialog is opened so the user can choose
            // one.
            if (GetLohn() == Parameter.GEObüroEinstellungen.LohnexportEnum.Keine)
            {
                userCommunicator.Value.Error("Lohndaten", "Wählen Sie zunächst ein Exportformat.");
                settingsUI.ShowEinstellungen();
                succeeded = false;
            }

            return succeeded;
        }
    }
}
