/*
 * Holds one employee's monthly hours sheet for the view: the selected employee id and month, the
 * employee details, the hour figures shown beside the grids, and commands to print every active
 * employee and to open a diary day. Load turns LoadObject into CurrentId, fills the employee
 * fields, passes the employee and the first day of the month to the controller and then runs the
 * base load. Once LoadCommand has executed, the balance and hour figures are pulled from the
 * controller. Changing Monat reloads through LoadCommand unless a load is already running. The
 * overview data source travels from repository to controller to here through PropertyChanged
 * events.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ViewModels;
using System;
using System.ComponentModel;
using System.Linq;

namespace VELVORA.GEObüro.Stundennachweis.Bl
{
    public class StundennachweisViewModel : GridViewModel, IIdViewModel, IViewModel
    {
        private readonly StundennachweisController stundennachweisController;
        private readonly IExecutor executor;

        public object DataSourceÜbersicht
        {
            get
            {
                return dataSourceÜbersicht;
            }
            private set
            {
                if (Object.Equals(dataSourceÜbersicht, value)) return;

                // The old value is read before the assignment so the change event carries both old
                // and new; the other setters follow the same pattern.
                var oldValue = DataSourceÜbersicht;

                dataSourceÜbersicht = value;

                OnPropertyChanged(nameof(DataSourceÜbersicht), oldValue, DataSourceÜbersicht);
            }
        }
        private object dataSourceÜbersicht;

        /// <summary>
        /// The hour figures are kept as the strings the controller returns; only the report parses
        /// one of them back to a number.
        /// </summary>
        public string StundenOfMonth
        {
            get
            {
                return stundenOfMonth;
            }
            private set
            {
                if (string.Equals(stundenOfMonth, value)) return;

                var oldValue = StundenOfMonth;

                stundenOfMonth = value;

                OnPropertyChanged(nameof(StundenOfMonth), oldValue, StundenOfMonth);
            }
        }
        private string stundenOfMonth;

        public string SollStundenOfMonth
        {
            get
            {
                return sollStundenOfMonth;
            }
            private set
            {
                if (string.Equals(sollStundenOfMonth, value)) return;

                var oldValue = SollStundenOfMonth;

                sollStundenOfMonth = value;

                OnPropertyChanged(nameof(SollStundenOfMonth), oldValue, SollStundenOfMonth);
            }
        }
        private string sollStundenOfMonth;

        public string MehrMinderStundenOfMonth
        {
            get
            {
                return mehrMinderStundenOfMonth;
            }
            private set
            {
                if (string.Equals(mehrMinderStundenOfMonth, value)) return;

                var oldValue = MehrMinderStundenOfMonth;

                mehrMinderStundenOfMonth = value;

                OnPropertyChanged(nameof(MehrMinderStundenOfMonth), oldValue, MehrMinderStundenOfMonth);
            }
        }
        private string mehrMinderStundenOfMonth;

        public string MehrMinderStundenBisHeute
        {
            get
            {
                return mehrMinderStundenBisHeute;
            }
            private set
            {
                if (string.Equals(mehrMinderStundenBisHeute, value)) return;

                var oldValue = MehrMinderStundenBisHeute;

                mehrMinderStundenBisHeute = value;

                OnPropertyChanged(nameof(MehrMinderStundenBisHeute), oldValue, MehrMinderStundenBisHeute);
            }
        }
        private string mehrMinderStundenBisHeute;

        public string Überstundensaldo
        {
            get
            {
                return überstundensaldo;
            }
            private set
            {
                if (string.Equals(überstundensaldo, value)) return;

                var oldValue = Überstundensaldo;

                überstundensaldo = value;

                OnPropertyChanged(nameof(Überstundensaldo), oldValue, Überstundensaldo);
            }
        }
        private string überstundensaldo;
        public string MitarbeiterName
        {
            get
            {
                return mitarbeiterName;
            }
            private set
            {
                if (string.Equals(mitarbeiterName, value)) return;

                var oldValue = MitarbeiterName;

                mitarbeiterName = value;

                OnPropertyChanged(nameof(MitarbeiterName), oldValue, MitarbeiterName);
            }
        }
        private string mitarbeiterName;
        public int MitarbeiterPersonalNr
        {
            get
            {
                return mitarbeiterPersonalNr;
            }
            private set
            {
                if (mitarbeiterPersonalNr == value) return;

                var oldValue = MitarbeiterPersonalNr;

                mitarbeiterPersonalNr = value;

                OnPropertyChanged(nameof(MitarbeiterPersonalNr), oldValue, MitarbeiterPersonalNr);
            }
        }
        private int mitarbeiterPersonalNr;
        public DateTime? MitarbeiterAusgewertetBis
        {
            get
            {
                return mitarbeiterAusgewertetBis;
            }
            set
            {
                // Nullable.Equals treats two nulls as equal, so setting null over null raises no
                // event.
                if (Nullable.Equals(mitarbeiterAusgewertetBis, value)) return;

                var oldValue = MitarbeiterAusgewertetBis;

                mitarbeiterAusgewertetBis = value;

                OnPropertyChanged(nameof(MitarbeiterAusgewertetBis), oldValue, MitarbeiterAusgewertetBis);
            }
        }
        private DateTime? mitarbeiterAusgewertetBis;
        public float MitarbeiterÜberstundensaldo
        {
            get
            {
                return mitarbeiterÜberstundensaldo;
            }
            private set
            {
                if (mitarbeiterÜberstundensaldo == value) return;

                var oldValue = MitarbeiterÜberstundensaldo;

                mitarbeiterÜberstundensaldo = value;

                OnPropertyChanged(nameof(MitarbeiterÜberstundensaldo), oldValue, MitarbeiterÜberstundensaldo);
            }
        }
        private float mitarbeiterÜberstundensaldo;

        /// <summary>
        /// Derived from CurrentId through its string form: null or non-numeric text gives 0, e.g.
        /// CurrentId 42 gives "42" and then 42.
        /// </summary>
        public int MitarbeiterId
        {
            get
            {
                return int.TryParse(CurrentId?.ToString(), out var id) ? id : 0;
            }
        }
        public bool MitarbeiterReadOnly
        {
            get
            {
                return mitarbeiterReadOnly;
            }
            set
            {
                if (mitarbeiterReadOnly == value) return;

                var oldValue = MitarbeiterReadOnly;
                mitarbeiterReadOnly = value;
                OnPropertyChanged(nameof(MitarbeiterReadOnly), oldValue, MitarbeiterReadOnly);
            }
        }
        private bool mitarbeiterReadOnly;
        public DefaultCommand<bool> PrintAllCommand
        {
            get
            {
                return printAllCommand;
            }
            private set
            {
                if (Object.Equals(printAllCommand, value)) return;

                var oldValue = PrintAllCommand;
                printAllCommand = value;
                OnPropertyChanged(nameof(PrintAllCommand), oldValue, PrintAllCommand);
            }
        }
        private DefaultCommand<bool> printAllCommand;
        /// <summary>
        /// Set while Load runs, so a nested Load call, or a Monat change made during loading, does
        /// not start another load.
        /// </summary>
        bool isLoading;
        public DateTime Monat
        {
            get
            {
                return monat;
            }
            set
            {
                if (DateTime.Equals(monat, value)) return;

                var oldValue = Monat;

                monat = value;

                // The reload is triggered before the Monat change is announced; during a load
                // OnAktualisieren skips it.
                OnAktualisieren();

                OnPropertyChanged(nameof(Monat), oldValue, Monat);
            }
        }
        /// <summary>
        /// Starts at today; loading uses only its year and month, through GetFirstDayOfMonth.
        /// </summary>
        private DateTime monat = DateTime.Today;
        public DefaultCommand<int> OpenTagebuchCommand
        {
            get
            {
                return openTagebuchCommand;
            }
            private set
            {
                if (Object.Equals(openTagebuchCommand, value)) return;

                var oldValue = OpenTagebuchCommand;
                openTagebuchCommand = value;
                OnPropertyChanged(nameof(OpenTagebuchCommand), oldValue, OpenTagebuchCommand);
            }
        }
        private DefaultCommand<int> openTagebuchCommand;
        public object CurrentId
        {
            get
            {
                return currentId;
            }
            set
            {
                if (object.Equals(currentId, value)) return;

                // MitarbeiterId has no field of its own, so its old and new values are computed
                // around the assignment and a change event is raised for it along with the one for
                // CurrentId.
                var oldValueMitarbeiterId = MitarbeiterId;
                var oldValueCurrentId = CurrentId;
                currentId = value;
                var newValueMitarbeiterId = MitarbeiterId;
                OnPropertyChanged(nameof(MitarbeiterId), oldValueMitarbeiterId, newValueMitarbeiterId);
                OnPropertyChanged(nameof(CurrentId), oldValueCurrentId, currentId);
            }
        }
        private object currentId;
        /// <summary>
        /// These interface members offer no delete, new, reject or navigation commands and never
        /// report errors.
        /// </summary>
        public IDefaultCommand DeleteCommand     {get    {   return null;  } }
        public bool HasErrors    {get    { return false;  } }
        public IDefaultCommand NewCommand   {get    { return null;  } }

        public bool NoLoading
        {
            get
            {
                return noLoading;
            }
            set
            {
                if (noLoading == value) return;
                var oldValue = NoLoading;

                noLoading = value;

                OnPropertyChanged(nameof(NoLoading), oldValue, NoLoading);
            }
        }
        private bool noLoading;

        public Action<CancelEventArgs> OnSaveChangesBeforeLoad
        {
            get
            {
                return onSaveChangesBeforeLoad;
            }
            set
            {
                if (Object.Equals(onSaveChangesBeforeLoad, value)) return;

                var oldValue = OnSaveChangesBeforeLoad;
                onSaveChangesBeforeLoad = value;
                OnPropertyChanged(nameof(OnSaveChangesBeforeLoad), oldValue, OnSaveChangesBeforeLoad);
            }
        }
        private Action<CancelEventArgs> onSaveChangesBeforeLoad;

        public IDefaultCommand RejectChangesCommand      { get   { return null;  } }
        public IDefaultCommand NextNavigationCommand { get { return null; } }

        public IDefaultCommand PrevNavigationCommand { get { return null; } }

        public StundennachweisViewModel(StundennachweisController controller, IMergeService mergeService, Lazy<IUserCommunicator> userCommunicator, [KeyFilter(Zugriffsrechte.Stundennachweis)] IGBZugriffsrecht zugriffsrecht, bool mitarbeiterReadOnly, IWaitController waitController, IExecutor executor)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
            this.executor = executor;
            stundennachweisController = controller;

            // When MitarbeiterReadOnly is true, CanPrintAll turns the print-all command off.
            MitarbeiterReadOnly = mitarbeiterReadOnly;
            PrintAllCommand = new DefaultCommand<bool>(PrintAll, _ => CanPrintAll());
            // After every LoadCommand run, including each one inside PrintAll, the balance and
            // hour figures are fetched again from the controller.
            LoadCommand.Executed += (_, __) =>
                                    {
                                        SetÜberstundenSaldo();
                                        SetStundenValues();
                                    };

            // The command's int parameter is a day of the month shown in Monat.
            OpenTagebuchCommand = new DefaultCommand<int>(OpenTagebuch , CanOpenTagebuchAt);
            // The overview data source arrives through the controller's PropertyChanged event and
            // is copied in Controller_Notify_PropertyChanged.
            stundennachweisController.PropertyChanged += Controller_Notify_PropertyChanged;

            AllowPrint += StundennachweisViewModel_AllowPrint;
        }
        private bool StundennachweisViewModel_AllowPrint(object parameter, bool allow)
        {
            // Printing stays off when an earlier check refused it; otherwise it needs a loaded
            // employee with an id above 0.
            if (!allow) return false;

            return MitarbeiterId > 0;
        }

        private void SetÜberstundenSaldo()
        {
            // Taken from the controller as a string, apart from the float
            // MitarbeiterÜberstundensaldo that SetMitarbeiterValues reads per employee id.
            Überstundensaldo = stundennachweisController.GetÜberstundensaldo();
        }

        private void Controller_Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StundennachweisController.DataSourceÜbersicht))
            {
                DataSourceÜbersicht = stundennachweisController.DataSourceÜbersicht;
            }
        }
        private void SetStundenValues()
        {
            // All four figures come from the repository state set by the last
            // SetMitarbeiterParameter call in Load.
            StundenOfMonth = stundennachweisController.GetStunden();
            SollStundenOfMonth = stundennachweisController.GetSollStunden();
            MehrMinderStundenOfMonth = stundennachweisController.GetMehrMinderStunden();
            MehrMinderStundenBisHeute = stundennachweisController.GetMehrMinderStundenBisJetzt();
        }

        private bool IsMitarbeiterValuesLoaded()
        {
            return MitarbeiterName != null;
        }

        protected override void Load()
        {
            if (isLoading) return;

            try
            {
                isLoading = true;

                // A null LoadObject becomes 0, which leaves MitarbeiterId at 0 and so turns
                // printing off.
                CurrentId = LoadObject ?? 0;
                // Fills the name, personnel number, evaluated-until date and saved balance that
                // the report uses, before the monthly figures are loaded.
                SetMitarbeiterValues();
                var firstDayOfMonth = GetFirstDayOfMonth();

                // The controller gets the employee and the first day of the month before base.Load
                // runs, so the repository already holds them when the base load happens.
                stundennachweisController.SetMitarbeiterParameter(MitarbeiterId, firstDayOfMonth);

                base.Load();
            }
            finally
            {
                // Runs even when loading throws: the print commands re-check their state for the
                // new MitarbeiterId, and the flag is cleared so later loads are not blocked.
                Command.RaiseCanExecuteChanged(PreviewCommand, PrintAllCommand, PrintCommand);
                isLoading = false;
            }
        }

        private DateTime GetFirstDayOfMonth()
        {
            // E.g. any day in March gives the first of March of the same year, at midnight.
            return new DateTime(Monat.Year, Monat.Month, 1);
        }

        private void OnAktualisieren()
        {
            if (isLoading) return;

            // Reloads the current employee for the newly set month.
            LoadCommand.Execute(MitarbeiterId);
        }

        private void SetMitarbeiterValues()
        {
            // Each value is fetched separately from the controller by MitarbeiterId, which already
            // reflects the new CurrentId at this point.
            MitarbeiterName = stundennachweisController.GetMitarbeiterName(MitarbeiterId);
            MitarbeiterPersonalNr = stundennachweisController.GetMitarbeiterPersonalNr(MitarbeiterId);
            MitarbeiterAusgewertetBis = stundennachweisController.GetMitarbeiterAusgewertetBis(MitarbeiterId);
            MitarbeiterÜberstundensaldo = stundennachweisController.GetMitarbeiterÜberstundensaldo(MitarbeiterId);
        }

        protected void PrintAll(bool isVorschau)
        {
            // Loads each active employee in turn and creates a report for it, as a preview or a
            // print according to isVorschau; an empty id list does nothing.
            var ids = stundennachweisController.GetAllMitarbeiterIds();

            if (ids.Any())
            {
                var originalMitarbeiterId = MitarbeiterId;
                // The finally block reloads the previous employee even when a report fails part
                // way through.
                try
                {
                    foreach (var id in ids)
                    {
                        LoadCommand.Execute(id);
                        CreateReport(isVorschau);
                    }
                }
                finally
                {
                    // The original employee is loaded again so all shown values match it.
                    LoadCommand.Execute(originalMitarbeiterId);
                }
            }
        }

        protected bool CanPrintAll()
        {
            // Print-all is allowed only when the employee selection is not read-only.
            return MitarbeiterReadOnly == false;
        }
        private void OpenTagebuch(int dayOfMonth)
        {
            // The day is built from Monat's year and month, so a dayOfMonth the month does not
            // have, e.g. 31 in April, makes the DateTime constructor throw.
            var day = new DateTime(Monat.Year, Monat.Month, dayOfMonth);
            // The tuple of employee id and date is the parameter handed to the GBTagebuch action.
            var parameter = (MitarbeiterId, day);
            executor.Execute("GBTagebuch", parameter);
        }
        private bool CanOpenTagebuchAt(int dayOfMonth)
        {
            // The day argument is not used; availability depends only on the executor.
            return executor.CanExecute("#Tagebuch");
        }
    }
}
