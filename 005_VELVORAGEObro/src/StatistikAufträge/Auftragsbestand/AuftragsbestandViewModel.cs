/*
 * View model for the order stock grid, with a Stichtag that defaults to today and a ShowEuro flag.
 * Changing either property reloads the grid through LoadCommand before PropertyChanged is raised.
 * Every load first pushes both current values to the controller, which passes the following day on
 * to the query.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using System;

namespace VELVORA.GEObüro.StatistikAufträge.Auftragsbestand
{
    public class AuftragsbestandViewModel : GridViewModel
    {
        private DateTime stichtag = DateTime.Today;
        private bool showEuro;

        public AuftragsbestandController AuftragsbestandController => (AuftragsbestandController)Controller;

        public DateTime Stichtag
        {
            get => stichtag;
            set
            {
                // Assigning the same value returns early, so no reload and no event occur.
                if (DateTime.Equals(stichtag, value))
                {
                    return;
                }

                var oldValue = Stichtag;
                stichtag = value;

                // The reload is requested before the event, so PropertyChanged handlers such as
                // the cell format behavior run after it.
                OnAktualisieren();

                var newValue = Stichtag;
                OnPropertyChanged(nameof(Stichtag), oldValue, newValue);
            }
        }

        public bool ShowEuro
        {
            get => showEuro;
            set
            {
                if (showEuro == value)
                {
                    return;
                }

                var oldValue = ShowEuro;
                showEuro = value;

                OnAktualisieren();

                var newValue = ShowEuro;
                OnPropertyChanged(nameof(ShowEuro), oldValue, newValue);
            }
        }

        public AuftragsbestandViewModel(
            AuftragsbestandController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Auftragsbestand)] IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
        }

        protected override void Load()
        {
            AuftragsbestandController.SetQueryParameter(Stichtag, ShowEuro);

            base.Load();
        }

        public override void InitAfterBinding()
        {
            base.InitAfterBinding();

            // Both setters return early on an unchanged value. A reload happens here only if a
            // value differs, for example when Stichtag was set to another day before binding.
            Stichtag = DateTime.Today;
            ShowEuro = false;
        }

        private void OnAktualisieren()
        {
            Command.Execute(LoadCommand);
        }

    }
}
