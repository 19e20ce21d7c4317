/*
 * Drives a screen that evaluates a staff list either as of a "Stand vom" date supplied by the
 * controller or up to a user-chosen "ausgewertet bis" date, and reloads the grid whenever the mode
 * or date changes. The controller's property notifications feed StandVomDate and DataSourceSalden
 * into this view model, and Load passes the derived start and end days back to the controller.
 * Saving requires confirmation, prints first, then saves and exports inside one database
 * transaction before resetting the dates. An UpdateController suppresses reloads while several
 * date properties are set together, so one load follows at the end.
 */
using Autofac;
using Autofac.Features.AttributeFilters;
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Personalmonatsliste.BL;
using VELVORA.GEObüro.ViewModels;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Personalmonatsliste.ViewModel
{
    public class PersonalmonatslisteViewModel : GridViewModel
    {
        private readonly IWaitController waitController;
        private readonly Action processDruckJobs;
        private readonly IDbConnector connector;
        /// <summary>
        /// Set only from the controller's notifications, never by the user.
        /// </summary>
        private DateTime vom;
        private bool standVomActive;
        private DateTime? bis;

        private bool printAlleListenActive = true;
        private bool printPersonalmonatslisteActive;
        private bool printSaldenlisteActive;
        private object dataSourceSalden;
        private DefaultCommand aeaendern;

        public PersonalmonatslisteController personalmonatslisteController => (PersonalmonatslisteController)Controller;
        public DateTime StandVomDate
        {
            get => vom;
            private set => base.SetField(ref vom, value);
        }
        /// <summary>
        /// Returns early when the value is unchanged, so no reload happens; otherwise it notifies
        /// the inverse AusgewertetBisActive, re-evaluates command states and reloads.
        /// </summary>
        public bool StandVomActive { get => standVomActive; set { if (!base.SetField(ref standVomActive, value)) {; return; } this.RaisePropertyChanged(() => AusgewertetBisActive); RefreshCommands(); OnAktualisieren(); this.RaisePropertyChanged(() => StandVomActive); } }
        public DateTime? AusgewertetBisDate { get => bis; set { if (!base.SetField(ref bis, value)) {; return; } RefreshCommands(); OnAktualisieren(); this.RaisePropertyChanged(() => StandVomActive); this.RaisePropertyChanged(() => AusgewertetBisActive); } }
        /// <summary>
        /// The two modes are mutually exclusive, and this flag is always the inverse of
        /// StandVomActive.
        /// </summary>
        public bool AusgewertetBisActive => !StandVomActive;
        public bool PrintAlleListenActive { get => printAlleListenActive; set => base.SetField(ref printAlleListenActive, value); }
        public bool PrintPersonalmonatslisteActive { get => printPersonalmonatslisteActive; set => base.SetField(ref printPersonalmonatslisteActive, value); }
        public bool PrintSaldenlisteActive { get => printSaldenlisteActive; set => base.SetField(ref printSaldenlisteActive, value); }
        public object DataSourceSalden { get => dataSourceSalden; private set => base.SetField(ref dataSourceSalden, value); }

        /// <summary>
        /// Always false, so this screen never reports unsaved edits.
        /// </summary>
        public override bool HasChanges => false;

        public PersonalmonatslisteViewModel(PersonalmonatslisteController controller,
                                              IMergeService mergeService,
                                              Lazy<IUserCommunicator> userCommunicator,
                                              [KeyFilter(Zugriffsrechte.Personalmonatsliste)] IGBZugriffsrecht zugriffsrecht,
                                              IFirmaSelection firma,
                                              IWaitController waitController,
                                              Action processDruckJobs,
                                              IDbConnector connector)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
            this.connector = connector;
            this.processDruckJobs = processDruckJobs;
            this.waitController = waitController;

            AusgewertetBisActiveChangedCommand = new DefaultCommand(o => AusgewertetBisActiveChanged());
            // Subscribed before InitDates runs, so a StandVomDate change that the controller
            // reports during initialisation already reaches this view model.
            firma.FirmaIdChanged += Firma_FirmaIdChanged;
            (Controller as INotifyPropertyChanged).PropertyChanged += Controller_Notify_PropertyChanged;
            InitWaitControllerEvents();
            InitDates();
            // Hooked into Executing so that declining the question cancels the save before Save
            // runs.
            SaveCommand.Executing += SaveCommand_Executing_AskEngültigAuswerten;
            RefreshCommandsAfterLoad();
        }

        private void RefreshCommandsAfterLoad()
        {
            // CanExecute is checked again once loading finishes, because results such as the
            // salary balance data may have changed.
            LoadCommand.Executed += (_, __) => RefreshCommands();
        }

        private void RefreshCommands()
        {
            PreviewCommand.RaiseCanExecuteChanged();
            PrintCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
            MergeCommand.RaiseCanExecuteChanged();
        }

        private void SaveCommand_Executing_AskEngültigAuswerten(object sender, CancelEventArgs e)
        {
            // A cancel set by an earlier handler is kept and the user is not asked.
            if (e.Cancel)
                return;
            e.Cancel = !userCommunicator.Value.Question("Endgültig auswerten", "Endgültig auswerten?");
        }

        private void InitWaitControllerEvents()
        {
            // Load and print each show the wait dialog while they run and hide it when they
            // finish.
            LoadCommand.Executing += (_, __) => waitController.Show("Personalmonatsliste", "Datenabfrage...");
            LoadCommand.Executed += (_, __) => waitController.Hide();
            PrintCommand.Executing += (_, __) => waitController.Show("Personalmonatsliste", "Generiere...");
            PrintCommand.Executed += (_, __) => waitController.Hide();
        }

        public DefaultCommand AusgewertetBisActiveChangedCommand { get => aeaendern; private set => base.SetField(ref aeaendern, value); }
        private UpdateController updateController { get; } = new UpdateController();

        /// <summary>
        /// Runs the date setters inside an update bracket so that OnAktualisieren skips their
        /// reloads; the finally block then triggers exactly one load, even if a step throws.
        /// </summary>
        private void InitDates()
        {
            try
            {
                updateController.BeginUpdate();
                InitStandVomDate();
                // This reads AusgewertetBisActive before StandVomActive is set below, so the end
                // date is only computed when "Stand vom" mode is off at that moment, as on first
                // construction, where the flag still defaults to false.
                InitAusgewertetBisDate();
                StandVomActive = true;
            }
            finally
            {
                updateController.EndUpdate();
                OnAktualisieren();
            }
        }

        private void Firma_FirmaIdChanged(object sender, FirmaEventArgs e)
        {
            InitDates();
            OnAktualisieren();
        }

        private void Controller_Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(PersonalmonatslisteController.StandVomDate):
                    // The controller's values are copied into this view model's own properties so
                    // that bound views receive change notifications; other controller properties
                    // are ignored.
                    StandVomDate = personalmonatslisteController.StandVomDate;
                    break;
                case nameof(PersonalmonatslisteController.DataSourceSalden):
                    DataSourceSalden = personalmonatslisteController.DataSourceSalden;
                    break;
                default:
                    break;
            }
        }

        private void InitStandVomDate()
        {
            personalmonatslisteController.SetStartDateToVomField();
        }

        private void InitAusgewertetBisDate()
        {
            AusgewertetBisDate = AusgewertetBisActive ? AuswertungsDatumCalculator.GetLetztenTagDesAuswertungszeitraums(StandVomDate) : (DateTime?)null;
        }

        protected override void Load()
        {
            (DateTime start, DateTime ende) = GetStartAndEndeDate();

            personalmonatslisteController.SetStartEndeDates(start, ende);
            base.Load();
        }

        /// <summary>
        /// Both bounds are moved to midnight of the following day, because the range starts after
        /// the "Stand vom" day and ends after the last evaluated day. Example: a StandVomDate of
        /// day D at 15:30 gives start D+1 00:00; with a bis date of day E, ende is E+1 00:00, and
        /// without one ende equals start.
        /// </summary>
        private (DateTime, DateTime) GetStartAndEndeDate()
        {
            DateTime start, ende;

            start = StandVomDate.Date.AddDays(1);
            ende = start;
            if (AusgewertetBisActive && AusgewertetBisDate != null)
            {
                ende = AusgewertetBisDate.Value.Date.AddDays(1);
            }

            return (start, ende);
        }

        protected override void Save()
        {
            try
            {
                // Printing runs before the transaction opens, so the printed lists exist before
                // anything is stored.
                Command.Execute(PrintCommand, false);

                using (DbConnectorTransaction transaction = new DbConnectorTransaction(connector))
                {
                    waitController.Show("Personalmonatsliste", "Wird gespeichert");
                    base.Save();
                    // Saving and the salary export are committed together; if either throws, the
                    // transaction is not committed.
                    personalmonatslisteController.ExportLohnDaten();
                    transaction.Commit();
                    // The dates are recalculated from the new controller state, which also
                    // triggers a reload.
                    InitDates();
                }
            }
            catch (Exception e)
            {
                // On any failure the print job callback is run before the exception is passed on.
                processDruckJobs();
                throw e;
            }
            finally
            {
                waitController.Hide();
            }
        }


        private void OnAktualisieren()
        {
            // Inside InitDates the individual setter calls are suppressed here.
            if (updateController.IsUpdating())
                return;
            Command.Execute(LoadCommand);
        }

        protected override bool CanSave(object o)
        {
            // The base result is discarded; saving depends only on the permission check and a
            // valid end date.
            base.CanSave(o);
            return IsSpeichernErlaubt() && AusgewertetBisValid();
        }

        private bool AusgewertetBisValid()
        {
            if (!AusgewertetBisActive)
                return false;
            else
            {
                DateTime? bis = AusgewertetBisDate;
                DateTime? vom = StandVomDate;

                // Valid only in "ausgewertet bis" mode, with a date strictly later than
                // StandVomDate, compared including the time of day.
                return bis != null && bis.Value > vom;
            }
        }

        public override void InitAfterBinding()
        {
            base.InitAfterBinding();
            // Each binding starts in "Stand vom" mode with all lists selected for printing.
            StandVomActive = true;
            PrintAlleListenActive = true;
            PrintPersonalmonatslisteActive = false;
            PrintSaldenlisteActive = false;
        }

        private void AusgewertetBisActiveChanged()
        {
            // Run through AusgewertetBisActiveChangedCommand; in "ausgewertet bis" mode it
            // suggests an end date derived from StandVomDate, otherwise it clears it, and the
            // setter then reloads.
            AusgewertetBisDate = AusgewertetBisActive ? AuswertungsDatumCalculator.GetAusgewertetBisDatum(StandVomDate) : (DateTime?)null;
        }
    }
}
