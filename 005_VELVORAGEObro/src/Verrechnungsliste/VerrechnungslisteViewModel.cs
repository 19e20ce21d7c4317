/*
 * Holds the date range of the offset list and reloads when either bound changes. The constructor
 * presets the previous calendar month while isInitialized is still false, so no load runs during
 * construction. Load copies the range into the details query behind the base controller, loads
 * that controller and then the list controller. The list controller's DataSource is mirrored into
 * DataSourceVerrechnungsliste through its PropertyChanged event.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ViewModels;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Verrechnungsliste
{
    public class VerrechnungslisteViewModel : GridViewModel
    {
        private readonly VerrechnungslisteController verrechnungslisteController;
        private DateTime von, bis;
        private object dataSourceVerrechnungsliste;
        private bool isInitialized;

        public DateTime Von
        {
            get => von;
            set
            {
                // Setting the same value again does nothing. Otherwise the field is stored first,
                // then a reload runs, and only then is the change announced.
                if (Equals(von, value)) { return; }
                var oldVal = Von;
                von = value;
                OnAktualisieren();
                var newVal = Von;
                OnPropertyChanged(nameof(Von), oldVal, newVal);
            }
        }

        public DateTime Bis
        {
            get => bis;
            set
            {
                if (Equals(bis, value)) { return; }
                var oldVal = Bis;
                bis = value;
                OnAktualisieren();
                var newVal = Bis;
                OnPropertyChanged(nameof(Bis), oldVal, newVal);
            }
        }

        /// <summary>
        /// The casts throw unless the base controller's repository is a DataTableRepository whose
        /// query is a VerrechnungslisteDetailsQuery.
        /// </summary>
        private VerrechnungslisteDetailsQuery VerrechnungslisteQuery => (VerrechnungslisteDetailsQuery)((DataTableRepository)Controller.Repository).Query;

        public object DataSourceVerrechnungsliste
        {
            get => dataSourceVerrechnungsliste;
            private set
            {
                if (Equals(dataSourceVerrechnungsliste, value)) { return; }
                var oldVal = DataSourceVerrechnungsliste;
                dataSourceVerrechnungsliste = value;
                var newVal = DataSourceVerrechnungsliste;
                OnPropertyChanged(nameof(DataSourceVerrechnungsliste), oldVal, newVal);
            }
        }

        public VerrechnungslisteViewModel(IDefaultController controller,
            VerrechnungslisteController verrechnungslisteController,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Verrechnungsliste)] IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
            this.verrechnungslisteController = verrechnungslisteController;
            InitVonBis();
            isInitialized = true;
            this.verrechnungslisteController.PropertyChanged += Controller_Notify_PropertyChanged;
        }

        private void Controller_Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(verrechnungslisteController.DataSource))
            {
                DataSourceVerrechnungsliste = verrechnungslisteController.DataSource;
            }
        }
        /// <summary>
        /// Example: on any day in March, von is 1 March, so Von becomes 1 February and Bis becomes
        /// the last day of February.
        /// </summary>
        private void InitVonBis()
        {
            var von = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Von = von.AddMonths(-1);

            Bis = von.AddDays(-1);
        }

        private void OnAktualisieren()
        {
            if (isInitialized)
                Command.Execute(LoadCommand);
        }

        /// <summary>
        /// The query needs both dates before base.Load runs. The details load first, and the list
        /// controller loads only after them.
        /// </summary>
        protected override void Load()
        {
            VerrechnungslisteQuery.Von = Von;
            VerrechnungslisteQuery.Bis = Bis;
            base.Load();
            verrechnungslisteController.Load();
        }
    }
}
