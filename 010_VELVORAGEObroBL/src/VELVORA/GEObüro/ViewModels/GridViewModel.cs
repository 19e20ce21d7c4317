/*
 * Grid-level view model that wraps an IDefaultController and exposes load, save, validate, print,
 * preview, merge and reset as commands, most of them gated by a right from IGBZugriffsrecht.
 * Loading runs the controller's Load and then copies the controller's DataSource into this model's
 * DataSource, either through the controller's PropertyChanged or, with
 * ForceSetDataSourceAfterLoad, directly after the load. Saving first runs ValidateCommand unless
 * validation already ran since the last load or save, and reloads when saving is no longer allowed
 * afterwards. Setters raise PropertyChanged only on a real change, several of them under two
 * names.
 */
using System.ComponentModel;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Controller;
using System;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.BL;

namespace VELVORA.GEObüro.ViewModels
{
    public class GridViewModel : INotifyPropertyChanged, IViewModel
    {
        /// <summary>
        /// Lazy, so the communicator is created only on first use, which here is when an error must
        /// be shown.
        /// </summary>
        protected readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly IMergeService mergeService;
        protected readonly IGBZugriffsrecht zugriffsrecht;
        /// <summary>
        /// True after VerifyInputs finished without throwing; cleared after each load and after
        /// each save's validation step.
        /// </summary>
        private bool isValidated;
        private bool isInitialising;
        /// <summary>
        /// When true, DataSource notifications from the controller are ignored and DataSource is
        /// copied only after Load.
        /// </summary>
        protected bool ForceSetDataSourceAfterLoad;
        private readonly IWaitController waitController;
        private DefaultCommand loadCommand;
        private DefaultCommand saveCommand;     
        private DefaultCommand printCommand;
        private IDefaultCommand previewCommand;
        private DefaultCommand mergeCommand;
        private DefaultCommand resetCommand;
        private DefaultCommand validateCommand;
        private bool isLoading;
        private object dataSource;
        private object loadObject;
        private Action<bool> onCreateDocumentAsPreview;

        /// <summary>
        /// Raised after a load whose argument was a string or an int, with that argument as text,
        /// so the view can select that row.
        /// </summary>
        public event Action<string> SelectRow;
        public event PropertyChangedEventHandler PropertyChanged;

        public IDefaultController Controller { get; }

        private bool IsValidated
        {
            get => isValidated;
            set
            {
                if (isValidated == value)
                {
                    return;
                }

                var before = IsValidated;
                isValidated = value;
                var after = IsValidated;
                OnPropertyChanged(nameof(IsValidated), before, after);
            }
        }

        public bool IsInitialising
        {
            get => isInitialising;
            set
            {
                if (isInitialising == value)
                {
                    return;
                }

                var before = IsInitialising;
                isInitialising = value;
                var after = IsInitialising;
                OnPropertyChanged(nameof(IsInitialising), before, after);
            }
        }

        /// <summary>
        /// The controller must implement INotifyPropertyChanged; otherwise construction throws
        /// ArgumentException before the remaining dependencies are stored.
        /// </summary>
        public GridViewModel(IDefaultController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController,
            IFirmaSelection firma = null)
        {
            this.waitController = waitController;

            if(!(controller is INotifyPropertyChanged))
            {
                throw new ArgumentException("Der Controller muss INotifyPropertyChanged implemenmtieren");
            }

            this.zugriffsrecht = zugriffsrecht;
            this.mergeService = mergeService;
            this.userCommunicator = userCommunicator;
            this.Controller = controller;

            // The command parameter must be an ISelectArgs or null; any other type makes the cast
            // throw.
            this.MergeCommand = new DefaultCommand(o => this.Merge((ISelectArgs)o), this.CanMerge);

            this.ResetCommand = new DefaultCommand(o => controller.ResetErrors());

            // A parameter that is not a bool counts as false, so the command prints instead of
            // previewing.
            this.PrintCommand = new DefaultCommand(o => this.Print((o as bool?).GetValueOrDefault()), o => this.CanPrint((o as bool?).GetValueOrDefault()));

            this.PreviewCommand = new DefaultCommand(o => this.Print(true), o => this.CanPrint(true));

            // The parameter is kept as LoadObject during the load to pick the row to select; the
            // finally block clears it, drops the validated flag and hides the wait indicator even
            // when Load throws.
            this.LoadCommand = new DefaultCommand(o => 
            {
                try
                {
                    this.waitController.Show("Tabelle", "Lade Tabellendaten");
                    this.IsLoading = true;
                    this.LoadObject = o;
                    this.Load();
                    if (this.CanSelectLoadObject())
                    {
                        if (this.SelectRow != null)
                        {
                            // An int such as 42 becomes "42", matching SelectRow's string
                            // parameter.
                            var tempID = this.LoadObject.ToString();
                            this.SelectRow(tempID);
                        }
                    }
                }
                finally
                {
                    this.LoadObject = null;
                    this.IsLoading = false;
                    this.IsValidated = false;
                    this.waitController.Hide();
                }
            },
                this.CanLoad);


            this.SaveCommand = new DefaultCommand(this.Save, this.CanSave);

            this.SaveCommand.Executed += (_, __) =>
            {
                //aktuellen Zustand neu laden, falls nicht mehr gespeichert werden kann
                if (this.SaveCommand.CanExecute(null) == false)
                {
                    Command.Execute(this.LoadCommand, null);
                }
                // Runs after every save, whether or not a reload happened, so the Save button
                // state is refreshed.
                this.SaveCommand.RaiseCanExecuteChanged();
            };

            this.ValidateCommand = new DefaultCommand(VerifyInputs) {ExecuteExceptionHandler = null};

            // A company change reloads the grid; without an IFirmaSelection there is no such
            // reload.
            if(firma != null)
            {
                firma.FirmaIdChanged += (_, __) =>
                {
                    Command.Execute(this.LoadCommand, null);
                };
            }

            ((INotifyPropertyChanged)controller).PropertyChanged += this.Controller_Notify_PropertyChanged;

            // Hooking Executing lets validation run before Save and cancel it.
            this.SaveCommand.Executing += this.SaveCommand_Executing_ValidateBeforeSave;
        }

        /// <summary>
        /// Skips work if another handler already cancelled. Any exception from validation cancels
        /// the save, with a message only when the exception has text. IsValidated is cleared
        /// afterwards, so the next save validates again unless ValidateCommand runs in between.
        /// </summary>
        private void SaveCommand_Executing_ValidateBeforeSave(object sender, CancelEventArgs e)
        {
            if (e.Cancel)
            {
                return;
            }
            try
            {
                if (!IsValidated)
                {
                    Command.Execute(ValidateCommand, null);
                }
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    userCommunicator.Value.Error("Eingabeprüfung", ex);
                }
                e.Cancel = true;
            }
            IsValidated = false;
        }

        /// <summary>
        /// Only string or int arguments can name a row; null and other types skip the selection.
        /// </summary>
        private bool CanSelectLoadObject()
        {
            return LoadObject is string || LoadObject is int;
        }

        /// <summary>
        /// Keeps DataSource in step with the controller whenever it announces a new DataSource.
        /// </summary>
        private void Controller_Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.ForceSetDataSourceAfterLoad)
            {
                return;
            }

            if (e.PropertyName == nameof(IDefaultController.DataSource))
            {
                this.SetDataSource();
            }
        }

        private void SetDataSource()
        {
            this.DataSource = this.Controller.DataSource;
        }

        public virtual void InitAfterBinding()
        {

        }

        /// <summary>
        /// Subclasses can override LoadController to load differently and still keep the DataSource
        /// hand-off.
        /// </summary>
        protected virtual void Load()
        {
            this.LoadController();
            this.SetDataSourceAfterLoad();
        }

        protected virtual void LoadController()
        {
            this.Controller.Load();
        }

        /// <summary>
        /// The constructor only accepts a notifying controller, so IsControllerDataSourceMonitored
        /// is true for every instance and this copies only when ForceSetDataSourceAfterLoad is set.
        /// </summary>
        private void SetDataSourceAfterLoad()
        {
            if (this.ForceSetDataSourceAfterLoad || !this.IsControllerDataSourceMonitored())
            {
                this.SetDataSource();
            }
        }

        private bool IsControllerDataSourceMonitored()
        {
            return this.Controller is INotifyPropertyChanged;
        }

        /// <summary>
        /// Command entry point: errors from Save are shown to the user instead of leaving the
        /// command; exceptions without message text are swallowed silently.
        /// </summary>
        protected virtual void Save(object o)
        {
            try
            {
                this.Save();
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    userCommunicator.Value.Error("Speichern Fehlgeschlagen", ex);
                }
            }
        }

        protected virtual void Save()
        {
            this.Controller.Save();
        }

        /// <summary>
        /// Returns -1 for a null or empty id without asking the repository.
        /// </summary>
        public int GetKeyIndexOf(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return -1;
            }

            return this.Controller.Repository.GetKeyIndexOf(id);
        }

        protected virtual bool CanLoad(object o)
        {
            return this.IsAufrufenErlaubt();
        }

        protected virtual bool CanSave(object o)
        {
            return this.IsSpeichernErlaubt();
        }

        /// <summary>
        /// Reloads only when the merge service reports true; with no merge service nothing happens.
        /// This calls Load directly, so there is no wait indicator, no row selection and
        /// IsValidated stays as it is.
        /// </summary>
        private void Merge(ISelectArgs args)
        {
            if (mergeService?.Merge(args) ?? false)
            {
                this.Load();
            }
        }        

        protected bool CanMerge(object o)
        {
            return this.IsVerschmelzenErlaubt();
        }
        /// <summary>
        /// A handler returning false stops printing; with no handler printing proceeds, and with
        /// several only the last handler's result counts.
        /// </summary>
        public event Func<object, bool> Printing;
        protected void Print(object asVoransicht)
        {
            if (OnPrinting(asVoransicht))
            {
                CreateReport(asVoransicht);
            }
        }

        /// <summary>
        /// A set OnCreateDocumentAsPreview takes over report creation and gets true only for a
        /// boxed true; otherwise the controller builds the report, and the cast needs a bool
        /// argument.
        /// </summary>
        protected void CreateReport(object asVoransicht)
        {
            if (OnCreateDocumentAsPreview != null)
            {
                OnCreateDocumentAsPreview(true.Equals(asVoransicht));
            }
            else
            {
                this.Controller.CreateReport((bool) asVoransicht);
            }
        }

        /// <summary>
        /// Suppresses the event when both values are null or equal by Equals, e.g. boxed 3 before
        /// and after raises nothing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName, object before, object after)
        {
            if (before == null && after == null || before != null && before.Equals(after))
            {
                return;
            }

            var e = new PropertyChangedEventArgs(propertyName);
            this.PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged for the calling property; returns false,
        /// and raises nothing, when the value is equal to the stored one.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            var before = field;
            field = value;
            OnPropertyChanged(propertyName, before, value);
            return true;
        }

        /// <summary>
        /// Like SetField, with the property name given first.
        /// </summary>
        protected void SetValue<T>(string propertyName, ref T field, T value)
        {
            SetField(ref field, value, propertyName);
        }

        /// <summary>
        /// Like SetField; onChanged runs after PropertyChanged, and only for a real change.
        /// </summary>
        protected void SetValue<T>(string propertyName, ref T field, T value, Action onChanged)
        {
            if (SetField(ref field, value, propertyName))
            {
                onChanged?.Invoke();
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the property of an expression like <c>() => Name</c>, even
        /// when its value has not changed.
        /// </summary>
        protected void RaisePropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> property)
        {
            // Converting a value-type property to object wraps the member in a UnaryExpression, so
            // it is unwrapped first; any other body shape makes the cast throw.
            var body = property.Body is System.Linq.Expressions.UnaryExpression unary ? unary.Operand : property.Body;
            var name = ((System.Linq.Expressions.MemberExpression)body).Member.Name;
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        protected virtual bool OnPrinting(object o)
        {
            var printing = this.Printing;
            return printing?.Invoke(o)??true;
        }

        public event Func<object, bool, bool> AllowPrint;
        /// <summary>
        /// Only a boxed true checks the Ansicht right; anything else checks Drucken. An
        /// AllowPrint handler receives the computed result and may override it either way.
        /// </summary>
        protected bool CanPrint(object asVoransicht)
        {
            var erlaubt = true.Equals(asVoransicht)
                ? IsVorschauErlaubt()
                : IsErzeugenErlaubt();
            // Without a ReportGenerator the computed result is false, whatever the rights say.
            var canPrint = this.Controller.ReportGenerator != null && erlaubt;
            var allowPrint = AllowPrint;
            return allowPrint?.Invoke(asVoransicht, canPrint)??canPrint;
        }

        /// <summary>
        /// IsValidated is set only if the controller's check returns without throwing.
        /// </summary>
        protected virtual void VerifyInputs(object o)
        {
            this.Controller.VerifyInputs();
            IsValidated = true;
        }

        /// <summary>
        /// Raises PropertyChanged twice, under the full IViewModel name and the plain name, so
        /// bindings through either see it; the private setter means only the constructor sets it.
        /// </summary>
        public DefaultCommand LoadCommand
        {
            get => this.loadCommand;
            private set
            {
                if (Equals(this.loadCommand, value))
                {
                    return;
                }

                var before = ((IViewModel)this).LoadCommand;
                var before2 = this.LoadCommand;
                this.loadCommand = value;
                var after = ((IViewModel)this).LoadCommand;

                OnPropertyChanged("VELVORA.Core.BL.IViewModel.LoadCommand", before, after);

                OnPropertyChanged(nameof(LoadCommand), before2, this.LoadCommand);
            }
        }

        /// <summary>
        /// Same double notification as LoadCommand.
        /// </summary>
        public DefaultCommand SaveCommand
        {
            get => this.saveCommand;
            private set
            {
                if (Equals(this.saveCommand, value))
                {
                    return;
                }

                var before = ((IViewModel)this).SaveCommand;
                var before2 = this.SaveCommand;
                this.saveCommand = value;
                var after = ((IViewModel)this).SaveCommand;

                OnPropertyChanged("VELVORA.Core.BL.IViewModel.SaveCommand", before, after);

                OnPropertyChanged(nameof(SaveCommand), before2, this.SaveCommand);
            }
        }

        public DefaultCommand PrintCommand
        {
            get => this.printCommand;
            private set
            {
                if (Equals(this.printCommand, value))
                {
                    return;
                }

                var before = ((IViewModel)this).PrintCommand;
                var before2 = this.PrintCommand;
                this.printCommand = value;
                var after = ((IViewModel)this).PrintCommand;

                OnPropertyChanged("VELVORA.Core.BL.IViewModel.PrintCommand", before, after);

                OnPropertyChanged(nameof(PrintCommand), before2, this.PrintCommand);
            }
        }
        /// <summary>
        /// Protected setter, so subclasses can swap in their own preview command; one notification
        /// only.
        /// </summary>
        public IDefaultCommand PreviewCommand 
        { 
            get => previewCommand; 
            protected set
            {
                if (Equals(previewCommand, value))
                {
                    return;
                }

                var before = previewCommand;
                previewCommand = value;
                var after = previewCommand;

                OnPropertyChanged(nameof(PreviewCommand), before, after);
            }
        }

        /// <summary>
        /// One notification only, since MergeCommand is not part of IViewModel.
        /// </summary>
        public DefaultCommand MergeCommand
        {
            get => this.mergeCommand;
            private set
            {
                if (Equals(this.mergeCommand, value))
                {
                    return;
                }

                var before = this.MergeCommand;
                this.mergeCommand = value;
                var after = this.MergeCommand;

                OnPropertyChanged(nameof(MergeCommand), before, after);
            }
        }

        public DefaultCommand ResetCommand
        {
            get => resetCommand;
            private set
            {
                if (Equals(resetCommand, value))
                {
                    return;
                }

                var before = ((IViewModel)this).ResetCommand;
                var before2 = ResetCommand;
                resetCommand = value;
                var after = ((IViewModel)this).ResetCommand;

                OnPropertyChanged("VELVORA.Core.BL.IViewModel.ResetCommand", before, after);

                OnPropertyChanged(nameof(ResetCommand), before2, ResetCommand);
            }
        }

        public DefaultCommand ValidateCommand
        {
            get => validateCommand;
            private set
            {
                if (Equals(validateCommand, value))
                {
                    return;
                }

                var before = ((IViewModel)this).ValidateCommand;
                var before2 = ValidateCommand;
                validateCommand = value;
                var after = ((IViewModel)this).ValidateCommand;

                OnPropertyChanged("VELVORA.Core.BL.IViewModel.ValidateCommand", before, after);

                OnPropertyChanged(nameof(ValidateCommand), before2, ValidateCommand);
            }
        }

        /// <summary>
        /// Asks the controller on every read; no change notification is raised for it here.
        /// </summary>
        public virtual bool HasChanges => this.Controller.HasChanges();

        /// <summary>
        /// True only while the LoadCommand body runs; a load from Merge leaves it false.
        /// </summary>
        public bool IsLoading
        {
            get { return this.isLoading; }
            private set
            {
                if (this.isLoading == value)
                {
                    return;
                }

                var before = this.IsLoading;
                this.isLoading = value;
                var after = this.IsLoading;
                this.OnPropertyChanged(nameof(IsLoading), before, after);
            }
        }
        /// <summary>
        /// Raises both the interface-qualified and the plain name, like the command properties.
        /// </summary>
        public object DataSource
        {
            get => this.dataSource;
            private set
            {
                if (Equals(this.dataSource, value))
                {
                    return;
                }

                var before = ((IViewModel)this).DataSource;
                var before2 = this.DataSource;
                this.dataSource = value;
                var after = ((IViewModel)this).DataSource;

                OnPropertyChanged("VELVORA.Core.BL.IViewModel.DataSource", before, after);

                OnPropertyChanged(nameof(DataSource), before2, this.DataSource);
            }
        }

        /// <summary>
        /// Evaluated on every read; a change of rights raises no notification here.
        /// </summary>
        public bool HasLöschenRecht => IsLöschenErlaubt();

        public bool HasSpeichernRecht => IsSpeichernErlaubt();

        public virtual bool EnableGridView => IsSpeichernErlaubt();

        /// <summary>
        /// Non-null only during a LoadCommand run.
        /// </summary>
        public object LoadObject
        {
            get => loadObject;
            private set
            {
                if (Equals(loadObject, value))
                {
                    return;
                }

                var before = loadObject;
                this.loadObject = value;
                var after = loadObject;

                OnPropertyChanged(nameof(LoadObject), before, after);
            }
        }


        #region ViewModel Interface
        /// <summary>
        /// Delegates to the public setter, which already raises both names; this setter then raises
        /// the interface name once more.
        /// </summary>
        object IViewModel.DataSource
        {
            get => this.DataSource;
            set
            {
                if (Equals(this.DataSource, value))
                {
                    return;
                }

                var before = this.DataSource;
                this.DataSource = value;
                var after = this.DataSource;

                OnPropertyChanged("VELVORA.Core.BL.IViewModel.DataSource", before, after);
            }
        }

        IDefaultCommand IViewModel.SaveCommand => this.SaveCommand;

        IDefaultCommand IViewModel.LoadCommand => this.LoadCommand;

        IDefaultCommand IViewModel.PrintCommand => this.PrintCommand;

        IDefaultCommand IViewModel.ValidateCommand => ValidateCommand;

        IDefaultCommand IViewModel.ResetCommand => ResetCommand;

        /// <summary>
        /// When set, replaces Controller.CreateReport for both printing and preview.
        /// </summary>
        public Action<bool> OnCreateDocumentAsPreview
        {
            get => onCreateDocumentAsPreview;
            set
            {
                if (Equals(onCreateDocumentAsPreview, value))
                {
                    return;
                }

                var before = onCreateDocumentAsPreview;
                onCreateDocumentAsPreview = value;
                var after = onCreateDocumentAsPreview;

                OnPropertyChanged(nameof(OnCreateDocumentAsPreview), before, after);
            }
        }

        #endregion

        #region Zugriffsrecht

        protected bool IsNeuErlaubt() => this.zugriffsrecht?.Neu.Erlaubt ?? false;

        /// <summary>
        /// A null zugriffsrecht or a null right gives false, which keeps the matching command
        /// disabled.
        /// </summary>
        private bool IsAufrufenErlaubt() => this.zugriffsrecht?.Aufrufen?.Erlaubt == true;

        protected bool IsSpeichernErlaubt()
        {
            return this.zugriffsrecht?.Speichern?.Erlaubt == true;
        }

        protected bool IsLöschenErlaubt() => this.zugriffsrecht?.Löschen?.Erlaubt == true;

        private bool IsVorschauErlaubt() => this.zugriffsrecht?.Ansicht?.Erlaubt == true;

        private bool IsErzeugenErlaubt() => this.zugriffsrecht?.Drucken?.Erlaubt == true;

        private bool IsVerschmelzenErlaubt() => this.zugriffsrecht?.Verschmelzen?.Erlaubt == true;
        #endregion
    }
}
