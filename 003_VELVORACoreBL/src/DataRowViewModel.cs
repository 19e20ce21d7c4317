/*
 * Exposes one data row to a view as bindable commands and properties. It forwards each action to
 * an IDataRowItemController and gates each command on the access-rights object and on the static
 * flags of BaseDataRowViewModel. Most commands call protected virtual action and can-execute
 * methods, so derived view models override those instead of the commands. DataSource is copied
 * from the controller whenever the controller reports a DataSource change, and CurrentId is
 * re-read from Controller.Id after new, save, delete and every Loaded event. Save validates first
 * unless validation already ran since the last load, new or save. A save that leaves no changes
 * and no errors reloads the row through LoadCommand.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Commands;

namespace VELVORA.Core.BL
{
	public class DataRowViewModel<TId> : BaseDataRowViewModel, INotifyPropertyChanged, IDataSourceProvider, IIdViewModel
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected readonly Lazy<IUserCommunicator> userCommunicator;
		private readonly IZugriffsrecht zugriffsrecht;
		public IDataRowItemController<TId> Controller { get; }
		private Action<CancelEventArgs> onSaveChangesBeforeLoad;

		public Action<CancelEventArgs> OnSaveChangesBeforeLoad
		{
			get => onSaveChangesBeforeLoad;
			set
			{
				if(Equals(onSaveChangesBeforeLoad, value)) return;
				// The before and after values are read through the getter, and OnPropertyChanged
				// raises PropertyChanged only when the two reads are not the same object; every
				// setter in this class follows this pattern.
				var before = OnSaveChangesBeforeLoad;
				onSaveChangesBeforeLoad = value;
				var after = OnSaveChangesBeforeLoad;
				OnPropertyChanged(nameof(OnSaveChangesBeforeLoad), before, after);
			}
		}

		protected bool loadAfterSave = true;
		private bool autoExchangeDataSourceFromController = true;

		protected DataRowViewModel(IDataRowItemController<TId> controller, Lazy<IUserCommunicator> userCommunicator,
			IZugriffsrecht zugriffsrecht)
		{
			this.zugriffsrecht = zugriffsrecht;
			this.userCommunicator = userCommunicator;
			Controller = controller;

			// Each command pairs an action with a can-execute check. Rights, the static flags,
			// NoLoading and DataSource all feed these checks, so a command's availability changes
			// with any of them.
			NewCommand = new DefaultCommand(New, CanNew);

			ValidateCommand = new DefaultCommand(VerifyInputs);
			// Only ValidateCommand has its exception handler cleared. It also runs from Validate
			// inside Save, so how it deals with a failing VerifyInputs decides whether
			// SaveController still runs afterwards.
			ValidateCommand.ExecuteExceptionHandler = null;

			ResetCommand = new DefaultCommand(Reset);

			LoadCommand = new DefaultCommand<TId>(LoadData, CanLoad);
			// Before a load through LoadCommand, its CancelEventArgs is passed to
			// OnSaveChangesBeforeLoad when one is set.
			LoadCommand.Executing += (_, e) => OnSaveChangesBeforeLoad?.Invoke(e);

			SaveCommand = new DefaultCommand(SaveData, CanSave);
			DeleteCommand = new DefaultCommand(Delete, CanDelete);

			PrevNavigationCommand = new DefaultCommand<TId>(PrevNavigation, CanPrevNavigation);
			NextNavigationCommand = new DefaultCommand<TId>(NextNavigation, CanNextNavigation);

			RejectChangesCommand = new DefaultCommand(o => RejectChanges());

			DocumentPreviewCommand = new DefaultCommand(PreviewDocument, CanPreviewDocument);
			DocumentCreateCommand = new DefaultCommand(CreateDocument, CanCreateDocument);

			// After each save, OnSaveCommandExecuted may reload the row and always refreshes
			// SaveCommand's can-execute state.
			SaveCommand.Executed += OnSaveCommandExecuted;

			(Controller as INotifyPropertyChanged).PropertyChanged += Controller_PropertyChanged;
			// Whenever the controller raises Loaded, CurrentId is set from Controller.Id, so a
			// load started elsewhere still updates the bound id.
			Controller.Loaded += (_, __) => SetCurrentId();
		}

		private void LoadData(TId o)
		{
			try
			{
				// While true, CanLoad returns false, so a load cannot start from inside another
				// one; finally clears the flag even if Load throws.
				NoLoading = true;
				Load(o);
			}
			finally
			{
				NoLoading = false;
			}
		}

		/// <summary>
		/// When false, controller DataSource changes are no longer copied into DataSource, and a
		/// derived class must fill DataSource itself.
		/// </summary>
		protected bool AutoExchangeDataSourceFromController
		{
			get => autoExchangeDataSourceFromController;
			set
			{
				if(autoExchangeDataSourceFromController == value) return;
				var before = AutoExchangeDataSourceFromController;
				autoExchangeDataSourceFromController = value;
				var after = AutoExchangeDataSourceFromController;
				OnPropertyChanged(nameof(AutoExchangeDataSourceFromController), before, after);
			}
		}

		private object dataSource;
		public object DataSource
		{
			get => dataSource;
			set
			{
				if(Equals(dataSource, value)) return;
				var before = DataSource;
				dataSource = value;
				var after = DataSource;
				OnPropertyChanged(nameof(DataSource), before, after);
			}
		}

		private TId currentId;
		[ViewModelToView("IIdViewModel.CurrentId", nameof(CurrentId))]
		public TId CurrentId
		{
			get => currentId;
			set
			{
				if(Equals(currentId, value)) return;
				var before = CurrentId;
				var oldValue = this.CurrentId;
				currentId = value;
				var after = CurrentId;
				var newValue = this.CurrentId;
				// Raised under two names: the interface-qualified name that the ViewModelToView
				// attribute maps to the view, and the plain property name.
				OnPropertyChanged("VELVORA.Core.BL.IIdViewModel.CurrentId", before, after);
				OnPropertyChanged(nameof(CurrentId), oldValue, newValue);
			}
		}

		private void Reset(object o)
		{
			// Order: controller errors are cleared, then DataSource is set to null, which makes
			// CanSave false, then CurrentId returns to default(TId).
			Controller.ResetErrors();
			ClearDataSource();
			ResetCurrentId();
		}

		/// <summary>
		/// For a reference or nullable TId, default is null, so a later Load(CurrentId) takes the
		/// controller's parameterless Load.
		/// </summary>
		protected void ResetCurrentId() => CurrentId = default;

		private void Controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			ControllerPropertyChanged(e);
		}

		protected virtual void ControllerPropertyChanged(PropertyChangedEventArgs e)
		{
			// Only a DataSource change is handled here; an override must call this base method to
			// keep that behaviour.
			if(e.PropertyName == nameof(IDefaultController.DataSource) && AutoExchangeDataSourceFromController) SetDataSource();
		}

		protected virtual void SetCurrentId(TId id)
		{
			CurrentId = id;
		}

		private void SetCurrentId()
		{
			SetCurrentId(Controller.Id);
		}

		protected virtual void SetDataSource()
		{
			DataSource = Controller.DataSource;
		}

		protected virtual void OnPropertyChanged(string propertyName, object before, object after)
		{
			// The setters have already skipped equal values; this drops the notification when both
			// reads return the very same object.
			if(before == after) return;

			RaisePropertyChanged(propertyName);
		}
		protected void RaisePropertyChanged(string propertyName)
		{
			var handler = new PropertyChangedEventArgs(propertyName);
			PropertyChanged?.Invoke(this, handler);
		}

		/// <summary>
		/// Sets the field of the calling property and notifies when the value changed.
		/// </summary>
		protected void OnPropertyChanged<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			// Compares with Equals before writing, so setting an equal value neither writes nor
			// notifies; the property name comes from the caller.
			if(Equals(field, value)) return;
			var before = field;
			field = value;
			OnPropertyChanged(propertyName, before, value);
		}

		public virtual void InitAfterBinding()
		{
		}

		protected virtual void Load(TId o)
		{
			// A null id reloads through the controller's parameterless Load; otherwise the id is
			// stored on the controller and its query first.
			if(o != null) Controller.Load(o);
			else Controller.Load();
			// Cleared so the next save validates the freshly loaded data.
			IsValidated = false;
		}

		protected virtual void New(object o)
		{
			// CurrentId is read right after the controller creates the new row, and validation is
			// required again before saving it.
			Controller.New();
			SetCurrentId();
			IsValidated = false;
		}

		/// <summary> Standard Vorgehensweise "Hole neuen Datensatz aus der Datenbank". Je nach Anwendung überschreiben, wenn es da nur eine Zeile gibt. </summary>
		protected virtual bool CanNew(object o) => IsNeuErlaubt();

		protected virtual void VerifyInputs(object o)
		{
			Controller.VerifyInputs();
			// Set only after Controller.VerifyInputs returns; if verification throws, IsValidated
			// stays false.
			IsValidated = true;
		}

		private void SaveData(object o)
		{
			Save(o);
			// CurrentId is read from Controller.Id only after the save has finished.
			SetCurrentId();
		}

		protected virtual void Save(object o)
		{
			// Validation is skipped when ValidateCommand already ran since the last load or new.
			// IsValidated is cleared after saving, so every later save validates again.
			Validate(o);
			SaveController(o);
			IsValidated = false;
		}

		protected virtual void SaveController(object o)
		{
			Controller.Save();
		}

		private void Validate(object o)
		{
			if(IsValidated) return;

			Command.Execute(ValidateCommand, o);
		}

		protected virtual void Delete(object o)
		{
			Controller.Delete();
			// Clearing DataSource makes CanSave false until data is loaded again.
			ClearDataSource();

			SetCurrentId();
		}

		protected virtual void ClearDataSource()
		{
			DataSource = null;
		}

		/// <summary>
		/// Navigation does nothing unless overridden, while its commands are enabled under the same
		/// conditions as CanLoad.
		/// </summary>
		protected virtual void PrevNavigation(TId o) { }
		protected virtual void NextNavigation(TId o) { }

		/// <summary>
		/// SystemStarted is static, so setting it false disables loading in every instance at once;
		/// the read right must also be granted.
		/// </summary>
		protected virtual bool CanLoad(TId o) => SystemStarted && !NoLoading && IsAufrufenErlaubt();
		/// <summary>
		/// DataSource must be non-null, so saving is impossible after Reset or Delete until the
		/// next load.
		/// </summary>
		protected virtual bool CanSave(object o) => IsSpeichernErlaubt() && DataWasLoaded();

		private bool DataWasLoaded() => DataSource != null;
		protected virtual bool CanDelete(object o) => IsLöschenErlaubt();
		protected virtual bool CanPrevNavigation(TId o) => CanLoad(o);
		protected virtual bool CanNextNavigation(TId o) => CanLoad(o);

		protected virtual void RejectChanges()
		{
			Controller.RejectChanges();
		}

		private DefaultCommand newCommand;
		[ViewModelToView("IIdViewModel.NewCommand", nameof(NewCommand))]
		public DefaultCommand NewCommand
		{
			get => newCommand;
			private set
			{
				if(Equals(newCommand, value)) return;
				var before = NewCommand;
				var oldValue = this.NewCommand;
				newCommand = value;
				var after = NewCommand;
				var newValue = this.NewCommand;
				OnPropertyChanged("VELVORA.Core.BL.IIdViewModel.NewCommand", before, after);
				OnPropertyChanged(nameof(NewCommand), oldValue, newValue);
			}
		}

		private DefaultCommand<TId> loadCommand;
		[ViewModelToView("IViewModel.LoadCommand", nameof(LoadCommand))]
		public DefaultCommand<TId> LoadCommand
		{
			get => loadCommand;
			private set
			{
				if(Equals(loadCommand, value)) return;
				var before = LoadCommand;
				var oldValue = this.LoadCommand;
				loadCommand = value;
				var after = LoadCommand;
				var newValue = this.LoadCommand;
				OnPropertyChanged("VELVORA.Core.BL.IViewModel.LoadCommand", before, after);
				OnPropertyChanged(nameof(LoadCommand), oldValue, newValue);
			}
		}

		private DefaultCommand rejectChangesCommand;
		[ViewModelToView("IIdViewModel.RejectChangesCommand", nameof(RejectChangesCommand))]
		public DefaultCommand RejectChangesCommand
		{
			get => rejectChangesCommand;
			private set
			{
				if(Equals(rejectChangesCommand, value)) return;
				var before = RejectChangesCommand;
				var oldValue = this.RejectChangesCommand;
				rejectChangesCommand = value;
				var after = RejectChangesCommand;
				var newValue = this.RejectChangesCommand;
				OnPropertyChanged("VELVORA.Core.BL.IIdViewModel.RejectChangesCommand", before, after);
				OnPropertyChanged(nameof(RejectChangesCommand), oldValue, newValue);
			}
		}

		private DefaultCommand validateCommand;
		[ViewModelToView("IViewModel.ValidateCommand", nameof(ValidateCommand))]
		public DefaultCommand ValidateCommand
		{
			get => validateCommand;
			private set
			{
				if(Equals(validateCommand, value)) return;
				var before = ValidateCommand;
				var oldValue = this.ValidateCommand;
				validateCommand = value;
				var after = ValidateCommand;
				var newValue = this.ValidateCommand;
				OnPropertyChanged("VELVORA.Core.BL.IViewModel.ValidateCommand", before, after);
				OnPropertyChanged(nameof(ValidateCommand), oldValue, newValue);
			}
		}

		private DefaultCommand saveCommand;
		[ViewModelToView("IViewModel.SaveCommand", nameof(SaveCommand))]
		public DefaultCommand SaveCommand
		{
			get => saveCommand;
			private set
			{
				if(Equals(saveCommand, value)) return;
				var before = SaveCommand;
				var oldValue = this.SaveCommand;
				saveCommand = value;
				var after = SaveCommand;
				var newValue = this.SaveCommand;
				OnPropertyChanged("VELVORA.Core.BL.IViewModel.SaveCommand", before, after);
				OnPropertyChanged(nameof(SaveCommand), oldValue, newValue);
			}
		}

		private DefaultCommand deleteCommand;
		[ViewModelToView("IIdViewModel.DeleteCommand", nameof(DeleteCommand))]
		public DefaultCommand DeleteCommand
		{
			get => deleteCommand;
			private set
			{
				if(Equals(deleteCommand, value)) return;
				var before = DeleteCommand;
				var oldValue = this.DeleteCommand;
				deleteCommand = value;
				var after = DeleteCommand;
				var newValue = this.DeleteCommand;
				OnPropertyChanged("VELVORA.Core.BL.IIdViewModel.DeleteCommand", before, after);
				OnPropertyChanged(nameof(DeleteCommand), oldValue, newValue);
			}
		}

		/// <summary>
		/// Both values are asked of the controller on every read, with no caching here.
		/// </summary>
		public virtual bool HasChanges => Controller.HasChanges();

		public bool HasErrors => Controller.HasErrors();

		private DefaultCommand<TId> prevNavigationCommand;
		[ViewModelToView("IIdViewModel.PrevNavigationCommand", nameof(PrevNavigationCommand))]
		public DefaultCommand<TId> PrevNavigationCommand
		{
			get => prevNavigationCommand;
			private set
			{
				if(Equals(prevNavigationCommand, value)) return;
				var before = PrevNavigationCommand;
				var oldValue = this.PrevNavigationCommand;
				prevNavigationCommand = value;
				var after = PrevNavigationCommand;
				var newValue = this.PrevNavigationCommand;
				OnPropertyChanged("VELVORA.Core.BL.IIdViewModel.PrevNavigationCommand", before, after);
				OnPropertyChanged(nameof(PrevNavigationCommand), oldValue, newValue);
			}
		}

		private DefaultCommand<TId> nextNavigationCommand;
		[ViewModelToView("IIdViewModel.NextNavigationCommand", nameof(NextNavigationCommand))]
		public DefaultCommand<TId> NextNavigationCommand
		{
			get => nextNavigationCommand;
			private set
			{
				if(Equals(nextNavigationCommand, value)) return;
				var before = NextNavigationCommand;
				var oldValue = this.NextNavigationCommand;
				nextNavigationCommand = value;
				var after = NextNavigationCommand;
				var newValue = this.NextNavigationCommand;
				OnPropertyChanged("VELVORA.Core.BL.IIdViewModel.NextNavigationCommand", before, after);
				OnPropertyChanged(nameof(NextNavigationCommand), oldValue, newValue);
			}
		}

		private bool noLoading;
		public bool NoLoading
		{
			get => noLoading;
			set
			{
				if(noLoading == value) return;
				var before = NoLoading;
				noLoading = value;
				var after = NoLoading;
				OnPropertyChanged(nameof(NoLoading), before, after);
			}
		}

		private bool isValidated;
		/// <summary>
		/// Private, but its changes are still raised through PropertyChanged.
		/// </summary>
		private bool IsValidated
		{
			get => isValidated;
			set
			{
				if(isValidated == value) return;
				var before = IsValidated;
				isValidated = value;
				var after = IsValidated;
				OnPropertyChanged(nameof(IsValidated), before, after);
			}
		}

		private DefaultCommand documentPreviewCommand;
		[ViewModelToView("IViewModel.PreviewCommand", nameof(DocumentPreviewCommand))]
		public DefaultCommand DocumentPreviewCommand
		{
			get => documentPreviewCommand;
			private set
			{
				if(Equals(documentPreviewCommand, value)) return;
				// Read through IViewModel.PreviewCommand, which returns this same command, so the
				// notification under the interface name carries the new value.
				var before = ((IViewModel)this).PreviewCommand;
				var oldValue = DocumentPreviewCommand;
				documentPreviewCommand = value;
				var after = ((IViewModel)this).PreviewCommand;
				var newValue = DocumentPreviewCommand;
				OnPropertyChanged("VELVORA.Core.BL.IViewModel.PreviewCommand", before, after);
				OnPropertyChanged(nameof(DocumentPreviewCommand), oldValue, newValue);
			}
		}

		private DefaultCommand documentCreateCommand;
		[ViewModelToView("IViewModel.PrintCommand", nameof(DocumentCreateCommand))]
		public DefaultCommand DocumentCreateCommand
		{
			get => documentCreateCommand;
			private set
			{
				if(Equals(documentCreateCommand, value)) return;
				// The view sees this command as IViewModel.PrintCommand, so the print name and the
				// create name refer to the same command.
				var before = ((IViewModel)this).PrintCommand;
				var oldValue = DocumentCreateCommand;
				documentCreateCommand = value;
				var after = ((IViewModel)this).PrintCommand;
				var newValue = DocumentCreateCommand;
				OnPropertyChanged("VELVORA.Core.BL.IViewModel.PrintCommand", before, after);
				OnPropertyChanged(nameof(DocumentCreateCommand), oldValue, newValue);
			}
		}

		private DefaultCommand resetCommand;
		[ViewModelToView("IViewModel.ResetCommand", nameof(ResetCommand))]
		public DefaultCommand ResetCommand
		{
			get => resetCommand;
			private set
			{
				if(Equals(resetCommand, value)) return;
				var before = ResetCommand;
				var oldValue = this.ResetCommand;
				resetCommand = value;
				var after = ResetCommand;
				var newValue = this.ResetCommand;
				OnPropertyChanged("VELVORA.Core.BL.IViewModel.ResetCommand", before, after);
				OnPropertyChanged(nameof(ResetCommand), oldValue, newValue);
			}
		}

		private Action<bool> onCreateDocumentAsPreview;
		/// <summary>
		/// One callback serves both document commands: true asks for a preview, false for the real
		/// document. Nothing happens when it is unset.
		/// </summary>
		public Action<bool> OnCreateDocumentAsPreview
		{
			get => onCreateDocumentAsPreview;
			set
			{
				if(Equals(onCreateDocumentAsPreview, value)) return;
				var before = OnCreateDocumentAsPreview;
				onCreateDocumentAsPreview = value;
				var after = OnCreateDocumentAsPreview;
				OnPropertyChanged(nameof(OnCreateDocumentAsPreview), before, after);
			}
		}

		protected virtual void PreviewDocument(object o)
		{
			OnCreateDocumentAsPreview?.Invoke(true);
		}

		protected virtual bool CanPreviewDocument(object o) => IsVorschauErlaubt();

		protected virtual void CreateDocument(object o)
		{
			OnCreateDocumentAsPreview?.Invoke(false);
		}

		protected virtual bool CanCreateDocument(object o) => IsErzeugenErlaubt();

		public bool HasSpeichernRecht => IsSpeichernErlaubt();

		/// <summary>
		/// The interface members return the public commands; the preview and print commands are
		/// exposed under different names than their properties.
		/// </summary>
		IDefaultCommand IIdViewModel.DeleteCommand => this.DeleteCommand;
		IDefaultCommand IIdViewModel.NewCommand => this.NewCommand;
		IDefaultCommand IViewModel.PreviewCommand => this.DocumentPreviewCommand;
		IDefaultCommand IIdViewModel.RejectChangesCommand => this.RejectChangesCommand;
		IDefaultCommand IIdViewModel.NextNavigationCommand => this.NextNavigationCommand;
		IDefaultCommand IIdViewModel.PrevNavigationCommand => this.PrevNavigationCommand;

		object IIdViewModel.CurrentId
		{
			get => CurrentId;
			set
			{
				if(Equals(CurrentId, value)) return;
				var before = CurrentId;
				// The cast to TId throws InvalidCastException for a value of another type.
				this.CurrentId = (TId)value;
				var after = CurrentId;
				OnPropertyChanged("VELVORA.Core.BL.IIdViewModel.CurrentId", before, after);
			}
		}

		IDefaultCommand IViewModel.SaveCommand => this.SaveCommand;
		IDefaultCommand IViewModel.LoadCommand => this.LoadCommand;
		IDefaultCommand IViewModel.PrintCommand => this.DocumentCreateCommand;
		IDefaultCommand IViewModel.ValidateCommand => this.ValidateCommand;
		IDefaultCommand IViewModel.ResetCommand => this.ResetCommand;

		/// <summary>
		/// Each check is true only when the rights object, the entry and its Erlaubt value are all
		/// present and true. A missing rights object therefore disables every command gated by
		/// these checks.
		/// </summary>
		protected bool IsAufrufenErlaubt() => zugriffsrecht?.Aufrufen?.Erlaubt == true;
		protected bool IsNeuErlaubt() => zugriffsrecht?.Neu?.Erlaubt == true;
		protected bool IsSpeichernErlaubt() => zugriffsrecht?.Speichern?.Erlaubt == true;
		protected bool IsLöschenErlaubt() => zugriffsrecht?.Löschen?.Erlaubt == true;
		protected bool IsVorschauErlaubt() => zugriffsrecht?.Ansicht?.Erlaubt == true;
		protected bool IsErzeugenErlaubt() => zugriffsrecht?.Drucken?.Erlaubt == true;

		private void OnSaveCommandExecuted(object _, EventArgs __)
		{
			// Reloads only when loadAfterSave is on and the controller reports neither changes nor
			// errors. It runs LoadCommand with the freshly read id rather than calling Load
			// directly.
			if(loadAfterSave && !HasChanges && !HasErrors)
			{
				SetCurrentId();
				Command.Execute(LoadCommand, CurrentId);
			}
			// Runs after every save, whether or not a reload happened, so bound controls re-query
			// CanSave.
			SaveCommand.RaiseCanExecuteChanged();
		}
	}
}
