/*
 * Backs a grid view for choosing saved queries. Three string-array properties read and write the
 * controller's lists for open on start, open if data exists, and notify if data exists. A selected
 * name drives ExecuteAbfragenCommand, which hands the name to the controller's Execute callback;
 * BeendenCommand calls Exit.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ViewModels;
using System;

namespace VELVORA.GEObüro.Erinnerungen
{
    public class ErinnerungenViewModel : GridViewModel
    {
        private readonly ErinnerungenController controller;

        public ErinnerungenViewModel(ErinnerungenController controller, Lazy<IUserCommunicator> userCommunicator, IGBZugriffsrecht zugriffsrecht, IWaitController waitController)
            : base(controller, mergeService: null, userCommunicator, zugriffsrecht, waitController)
        {
            this.controller = controller;
            // Runs only while a name is selected. The SelectedAbfrage setter calls
            // RaiseCanExecuteChanged so bound controls re-query this.
            ExecuteAbfragenCommand = new DefaultCommand(ExecuteAbfragen, (o) => this.SelectedAbfrage != null);
            BeendenCommand = new DefaultCommand(controller.Exit);
        }

        public DefaultCommand ExecuteAbfragenCommand { get; private set; }
        public DefaultCommand BeendenCommand { get; private set; }

        /// <summary>
        /// No backing field: every get reads through the controller. Equals on arrays compares
        /// references, so passing the same instance returns early, while a different array with
        /// equal contents is still written. OnPropertyChanged receives the value read before the
        /// write and the value re-read after it.
        /// </summary>
        public string[] ChoosenAbfragenForMonitor
        {
            get => controller.GetAbfragenForOpenIfDataExist();
            set
            {
                if (Equals(ChoosenAbfragenForMonitor, value))
                    return;

                var oldData = ChoosenAbfragenForMonitor;
                controller.SetAbfragenForOpenIfDataExist(value);
                OnPropertyChanged(nameof(ChoosenAbfragenForMonitor), oldData, ChoosenAbfragenForMonitor);
            }
        }
        public string[] ChoosenAbfragenForNotification
        {
            get => controller.GetAbfragenForNotifyIfDataExist();
            set
            {
                if (Equals(ChoosenAbfragenForNotification, value))
                    return;

                var oldData = ChoosenAbfragenForNotification;
                controller.SetAbfragenForNotifyIfDataExist(value);
                OnPropertyChanged(nameof(ChoosenAbfragenForNotification), oldData, ChoosenAbfragenForNotification);
            }
        }
        public string[] ChoosenAbfragenForOpenOnAppStart
        {
            get => controller.GetAbfragenForOpenOnAppStart();
            set
            {
                if (Equals(ChoosenAbfragenForOpenOnAppStart, value))
                    return;

                var oldData = ChoosenAbfragenForOpenOnAppStart;
                controller.SetAbfragenForOpenOnAppStart(value);
                OnPropertyChanged(nameof(ChoosenAbfragenForOpenOnAppStart), oldData, ChoosenAbfragenForOpenOnAppStart);
            }
        }

        private string selectedAbfrage;
        public string SelectedAbfrage
        {
            get => selectedAbfrage;
            set
            {
                // Ordinal, case-sensitive comparison; an identical name raises no event and leaves
                // the command state unchanged.
                if (string.Equals(selectedAbfrage, value, StringComparison.Ordinal))
                    return;

                var oldData = selectedAbfrage;
                selectedAbfrage = value;
                // The command's can-execute state is refreshed before the property change is
                // announced.
                OnSelectedAbfrageChanged();
                OnPropertyChanged(nameof(SelectedAbfrage), oldData, selectedAbfrage);
            }
        }

        private void OnSelectedAbfrageChanged()
        {
            ExecuteAbfragenCommand.RaiseCanExecuteChanged();
        }

        private void ExecuteAbfragen(object parameter)
        {
            controller.Execute(SelectedAbfrage);
        }

        public override bool EnableGridView => true;
    }
}
