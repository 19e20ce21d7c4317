/*
 * Presents a controller's data to a grid and wraps its loading, saving, validating, merging and
 * printing in commands whose availability follows the access rights in IGBZugriffsrecht.
 * DataSource mirrors the controller's DataSource through its PropertyChanged event, or is copied
 * after each load when ForceSetDataSourceAfterLoad is set. Saving validates first unless a
 * validation already ran since the last load or save, and it reloads when saving is no longer
 * possible afterwards. A change of company reloads the data, and SelectRow is raised for a string
 * or int load parameter once the load has finished.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using PropertyChanged;

namespace VELVORA.GEObüro.ViewModels

{
    [AddINotifyPropertyChangedInterface]
    public class GridViewModel
    {
        #region private fields

        protected readonly Lazy<IUserCommunicator> userCommunicator;

        private readonly IMergeService mergeService;
        protected readonly IGBZugriffsrecht zugriffsrecht;

        /// <summary>
        /// When true, PropertyChanged notifications for DataSource are ignored, and the view model
        /// takes the controller's DataSource only once a load has completed.
        /// </summary>
        protected bool ForceSetDataSourceAfterLoad;
        private readonly IWaitController waitController;

        #endregion

        #region properties

        public IDefaultController Controller { get; }

        /// <summary>
        /// Set by VerifyInputs and cleared after every load and save, so a save validates again
        /// unless a validation ran in between.
        /// </summary>
        private bool IsValidated { get; set; }

        public bool IsInitialising { get; set; }

        #endregion

        #region constructor

        public GridViewModel(IDefaultController controller, IMergeService mergeService, Lazy<IUserCommunicator> userCommunicator, IGBZugriffsrecht zugriffsrecht, IWaitController waitController, IFirmaSelection firma = null)
        {
            this.waitController = waitController;
            // A controller without property change notification is rejected, because the view
            // model keeps DataSource in step through PropertyChanged.
            if (!(controller is INotifyPropertyChanged))
                throw new ArgumentException("Der Controller muss INotifyPropertyChanged implemenmtieren");

            this.zugriffsrecht = zugriffsrecht;

            this.mergeService = mergeService;
            this.userCommunicator = userCommunicator;
            Controller = controller;
            
            // The merge parameter is cast to ISelectArgs, so a non-null parameter of another type
            // throws InvalidCastException.
            MergeCommand = new DefaultCommand(o => Merge((ISelectArgs)o), CanMerge);
            ResetErrorsCommand = new DefaultCommand(o => controller.ResetErrors());
            PrintCommand = new DefaultCommand(Print, CanPrint);
            
            // The load parameter is kept in LoadObject while loading so Load overrides and
            // CanSelectLoadObject can read it; the finally block clears it, ends IsLoading and
            // hides the wait display even when Load throws.
            LoadCommand = new DefaultCommand(o =>
                {
                    try
                    {
                        waitController.Show("Tabelle", "Lade Tabellendaten");

                        IsLoading = true;
                        LoadObject = o;
                        Load();

                        // A string or int parameter is taken as the ID of the row to select once
                        // the data is there, e.g. loading with 42 raises SelectRow with "42".
                        if (CanSelectLoadObject())
                        {
                            string ID = LoadObject.ToString();
                            SelectRow?.Invoke(ID);                            
                        }
                    }
                    finally
                    {
                        LoadObject = null;
                        IsLoading = false;
                        IsValidated = false;

                        waitController.Hide();
                    }

                }, CanLoad);
            SaveCommand = new DefaultCommand(Save, CanSave);
            // After each save, a SaveCommand that can no longer run, because no changes remain or
            // the save right is missing, triggers a reload; then bound controls re-query
            // CanExecute.
            SaveCommand.Executed += delegate
            {
                if (!SaveCommand.CanExecute(null))
                    Command.Execute(LoadCommand, null);
                SaveCommand.RaiseCanExecuteChanged();
            };
                
                ValidateCommand = new DefaultCommand(VerifyInputs);
            ValidateCommand.ExecuteExceptionHandler = null;

            // UPDATE DER DATEN BEI ÄNDERUNG DER FIRMA
            if (firma != null) firma.FirmaIdChanged += (sender, args) => Command.Execute(LoadCommand, null);
            

            {   //Controller_Notify_PropertyChanged
                // den Controller überwachen, um überschriebene OnRollenDataSourceChanged-Methoden aufzurufen.
                INotifyPropertyChanged n = controller as INotifyPropertyChanged;
                n.PropertyChanged += Controller_Notify_PropertyChanged;
            }
        }

        private bool CanSelectLoadObject()
        {
            return LoadObject != null && (LoadObject is string || LoadObject is int);
        }


        /// <summary>
        /// Muß danach im Konstruktor des ViewModel selbst setzen.
        /// Muss nur gesetzt werden wenn es vom ProxyGenerator erzeugt wird.
        /// </summary>
        public event Action<string> SelectRow;

        #endregion

        #region controller überwachen
        private void Controller_Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only DataSource changes matter here; with ForceSetDataSourceAfterLoad set, they are
            // left to SetDataSourceAfterLoad.
            if (!ForceSetDataSourceAfterLoad && e.PropertyName == nameof(IDefaultController.DataSource))
            {
                SetDataSource();

            }
        }

        private void SetDataSource()
        {
                DataSource = Controller.DataSource;
        }
        #endregion

        #region virtual methods

        /// <summary>
        /// Starten wenn alle Binding dinge erledigt sind.
        /// </summary>
        public virtual void InitAfterBinding()
        {
        }

        protected virtual void Load()
        {
            LoadController();
            SetDataSourceAfterLoad();
        }

        protected virtual void LoadController()
        {
                Controller.Load();
        }

        /// <summary>
        /// The constructor rejects controllers without INotifyPropertyChanged, so every instance
        /// counts as monitored, and this assigns DataSource only when ForceSetDataSourceAfterLoad
        /// is set.
        /// </summary>
        private void SetDataSourceAfterLoad()
        {
            //Hack: Nach dem laden des Controllers, müssen die Daten im ViewModel und im Control neu gesetzt werden.
            // die Controller, die eine DataSource haben nachdem sie geladen wurden,
            // sollen das Property INotifyPropertyChanged implementieren
            if (ForceSetDataSourceAfterLoad || !IsControllerDataSourceMonitored())
                SetDataSource();
        }

        private bool IsControllerDataSourceMonitored()
        {
            return Controller is INotifyPropertyChanged;
        }

        protected virtual void Save(object o)
        {
            try
            {
                // Inputs are validated first unless VerifyInputs already ran since the last load
                // or save.
                if (!IsValidated)
                    Command.Execute(ValidateCommand, o);
                Controller.Save();
            }
            catch (Exception ex)
            {
                // Exceptions with an empty message are swallowed without a report; either way
                // IsValidated is cleared below, so the next save validates again.
                if (!string.IsNullOrEmpty(ex.Message))
                    userCommunicator.Value.Error("Speichern Fehlgeschlagen", ex);
            }
            IsValidated = false;
        }

        public int GetKeyIndexOf(string id)
        {
            // Null or empty IDs give -1 without asking the repository.
            if (string.IsNullOrEmpty(id))
                return -1;

            return Controller.Repository.GetKeyIndexOf(id);
        }

        protected virtual bool CanLoad(object o)
        {
            return IsAufrufenErlaubt();
        }

        protected virtual bool CanSave(object o)
        {
            return HasChanges && IsSpeichernErlaubt();
        }

        private void Merge(ISelectArgs args)
        {
            // Without a merge service nothing is merged, and the data reload only when the service
            // reports a completed merge.
            var isMerged = mergeService?.Merge(args) == true;
            if (isMerged)
                Load();
        }

        protected bool CanMerge(object o)
        {
            return IsVerschmelzenErlaubt();
        }

        public event Func<object, bool> Printing;

        protected void Print(object o)
        {
            // A Printing handler can cancel by returning false. With no handler the report is
            // created. A bool parameter is passed on to CreateReport, any other parameter passes false.
            if (Printing?.Invoke(o) ?? true)
            {
                Controller.CreateReport(o is bool && (bool)o);
            }
        }

        public event Func<object, bool, bool> AllowPrint;

        protected bool CanPrint(object o)
        {
            // A true parameter is checked against the preview right, anything else against the
            // print right. An AllowPrint handler receives that result and may override it.
            bool recht = true.Equals(o) ? IsVorschauErlaubt() : IsErzeugenErlaubt();
            // Without a report generator, printing is refused even when the right is granted.
            bool erlaubt = Controller.ReportGenerator != null && recht;
            return AllowPrint?.Invoke(o, erlaubt) ?? erlaubt;
        }

        /// <summary>
        /// IsValidated is set only after Controller.VerifyInputs returns, so a throwing check
        /// leaves the next save to validate again.
        /// </summary>
        protected virtual void VerifyInputs(object o)
        {
            Controller.VerifyInputs();
            IsValidated = true;
        }

        #endregion

        #region commands
        public DefaultCommand LoadCommand { get; private set; }

        public DefaultCommand SaveCommand { get; private set; }

        public DefaultCommand PrintCommand { get; private set; }

        public DefaultCommand MergeCommand { get; private set; }

        public DefaultCommand ResetErrorsCommand { get; private set; }

        public DefaultCommand ValidateCommand { get; private set; }

        #endregion

        #region derived properties

        public virtual bool HasChanges => Controller.HasChanges();

        public bool IsLoading { get; private set; }

        public object DataSource { get; private set; }

        public bool HasLöschenRecht => IsLöschenErlaubt();

        public bool HasSpeichernRecht => IsSpeichernErlaubt();

        public virtual bool EnableGridView => IsSpeichernErlaubt();

        public object LoadObject { get; private set; }

        #endregion

        #region security

        protected bool IsNeuErlaubt()
        {
            return zugriffsrecht?.Neu.Erlaubt == true;
        }

        /// <summary>
        /// Returns false when no rights object was given or it has no Aufrufen entry, which
        /// disables LoadCommand.
        /// </summary>
        private bool IsAufrufenErlaubt()
        {
            return zugriffsrecht?.Aufrufen?.Erlaubt == true;
        }

        protected bool IsSpeichernErlaubt()
        {
            return zugriffsrecht?.Speichern?.Erlaubt == true;
        }

        protected bool IsLöschenErlaubt()
        {
            return zugriffsrecht?.Löschen?.Erlaubt == true;
        }

        private bool IsVorschauErlaubt()
        {
            return zugriffsrecht?.Ansicht?.Erlaubt == true;
        }

        private bool IsErzeugenErlaubt()
        {
            return zugriffsrecht?.Drucken?.Erlaubt == true;
        }

        private bool IsVerschmelzenErlaubt()
        {
            return zugriffsrecht?.Verschmelzen?.Erlaubt == true;
        }

        #endregion
    }
}
