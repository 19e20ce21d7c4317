/*
 * Hosts a DevExpress GridControl inside a control and connects it to a GridViewModel. The
 * constructor takes or creates the view model, finds the grid either directly or through an
 * IGridControlProvider, docks the hosted control and builds a report over the grid. Binding,
 * row-selection handling and settings hooks wait until the window handle exists. From then on, a
 * DataSource change on the view model rebinds the grid, and the first settings restore or
 * default-settings creation triggers one load through LoadCommand. Base-class operations such as
 * refresh, save, select, requery, print and merge become commands on the view model, and load and
 * save commands are bracketed by grid BeginUpdate/EndUpdate calls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CoreFactory = VELVORA.Core.Forms.CoreFactory;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Reports;
using VELVORA.Core.Contracts.Settings;
using DevExpress.XtraGrid.Views.Base;
using VELVORA.Core.Contracts;
using DevExpress.XtraGrid;
using VELVORA.GEObüro.Windows.Forms.Commands;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using Core = VELVORA.Core;
using VELVORA.Core.Forms.Initializer;
using DevExpress.XtraPrinting;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Commands;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.ViewModels.DataSource;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    ///     Basisklasse fuer ein GridControl.
    /// </summary>
    public class GridControlView<TViewModel> : GBControl, IDetailSettingsView where TViewModel: GridViewModel
    {
        /// <summary>
        /// Gibt das ViewModel zurück
        /// </summary>
        public TViewModel ViewModel { get; private set; }

        /// <summary>
        /// May stay null when neither the constructor argument nor a provider supplies a grid. The
        /// read-only and delete checks, InitDataBinding and BeginUpdate/EndUpdate test for null.
        /// RefreshDataSource, ShowColumn, Merge and the _bm fallback expect it to be set.
        /// </summary>
        [DefaultValue(null)]
        public GridControl GridControl { get; set; }

        /// <summary>
        /// Set only by the constructor and only outside design mode, so it stays null in the
        /// designer; SettingsController reads through it.
        /// </summary>
        public SettingsControlManager SettingsControlManager { get; }

        protected ISettingsController SettingsController => SettingsControlManager.SettingsController;

        /// <summary>
        ///     Gibt an, ob das Löschen von Datensätzen zulässig ist.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowDeleteRows { get; set; } = true;

        /// <summary>
        /// Handed to the delete-by-key initializer in InitializeForFirstUsage, so a derived class
        /// must assign it before that call for it to take effect.
        /// </summary>
        protected Func<bool> askForDeleteItem;

        /// <summary>
        ///     Konstruktor der Klasse
        /// </summary>
        /// <param name="gridControl">GridControl</param>
        public GridControlView(TViewModel viewModel = null, Control control = null, GridControl gridControl = null)
        {
            // In the designer the constructor stops here, leaving the view model, settings manager
            // and grid unassigned.
            if(Designer.DesignMode)
                return;


            SettingsControlManager = new SettingsControlManager(this, null, "2F50EFC5-84C1-4006-AA95-7237D55471D8", null);

            // A passed view model wins; otherwise the virtual CreateViewModel runs, still inside
            // this base constructor and thus before any derived constructor body.
            this.ViewModel = viewModel ?? CreateViewModel();

            HandleCreated += GridControlView_HandleCreated;

            // The handler detaches itself first, so binding, events and settings hooks are set up
            // once even if the handle is created again.
            void GridControlView_HandleCreated(object sender, EventArgs e)
            {
                HandleCreated -= GridControlView_HandleCreated;
                // This cast throws InvalidCastException if the concrete view model does not
                // implement INotifyPropertyChanged.
                var notify = (INotifyPropertyChanged) this.ViewModel;
                InitDataBinding(notify);
                // Subscribers see the view model after the DataSource binding exists but before
                // row-selection events and settings hooks are in place.
                AfterBinding?.Invoke(notify);
                InitEvents();
                // Registered last, so a load triggered by a settings event already runs with the
                // DataSource binding and the update bracketing of LoadCommand active.
                RegisterLoadForSettingsRestoring();
            }

            if(gridControl == null)
            {
                // Without an explicit grid, the hosted control can supply one through
                // IGridControlProvider; otherwise GridControl stays null.
                var gridControlProvider = control as IGridControlProvider;
                if(gridControlProvider != null)
                    gridControl = gridControlProvider.GridControl;
            }

            this.GridControl = gridControl;
            AddControl(control);
            Report = new GridControlReport(GridControl);
        }

        /// <summary>
        /// Wird aufgerufen, wenn das Databindung erstellt wurde
        /// </summary>
        public event Action<INotifyPropertyChanged> AfterBinding;

        #region Implementation

        /// <summary>
        /// Whichever of the two settings events fires first calls LoadData, which removes both
        /// handlers, so one registration leads to at most one load.
        /// </summary>
        private void RegisterLoadForSettingsRestoring()
        {
            SettingsController.Restoring += SettingsController_Restoring;
            SettingsController.CreatingDefaultSettings += SettingsController_CreatingDefaultSettings1;
        }

        private void UnRegisterLoadForSettingsRestoring()
        {
            SettingsController.Restoring -= SettingsController_Restoring;
            SettingsController.CreatingDefaultSettings -= SettingsController_CreatingDefaultSettings1;
        }

        /// <summary>
        /// IsInitialising stays true for the whole default-settings load and is reset in finally
        /// even when the load throws.
        /// </summary>
        private void SettingsController_CreatingDefaultSettings1(object sender, EventArgs e)
        {
            try
            {
                this.ViewModel.IsInitialising = true;
                LoadData();
            }
            finally
            {
                this.ViewModel.IsInitialising = false;
            }
        }

        private void SettingsController_Restoring(object sender, CancelEventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            // Unhooking before executing keeps a second settings event, including one raised
            // during the load itself, from starting another load.
            UnRegisterLoadForSettingsRestoring();

            Command.Execute(this.ViewModel.LoadCommand);
        }

        /// <summary>
        /// 	Initialisierung für die Anzeige.
        /// </summary>
        public override void InitializeForFirstUsage()
        {
            // The view model finishes its post-binding setup before the base initialization. After
            // that, the grid gets key deletion and possibly read-only mode.
            ViewModel.InitAfterBinding();

            base.InitializeForFirstUsage();


            // The initializer is created only for what it does to the grid; the instance is not
            // kept.
            if(CanDeleteRows())
                new GridControlDeleteRowsByKeyInitializer(GridControl, askForDeleteItem: this.askForDeleteItem);

            if(ShouldGridViewBeReadonly())
                SetGridControlReadOnly();
        }

        protected void SetGridControlReadOnly()
        {
            try
            {
                // Goes through the virtual BeginUpdate/EndUpdate so that overrides also frame the
                // read-only switch.
                this.BeginUpdate();
                this.SetGridControlViewsReadOnly();
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Applies to every GridView among the grid's views and matches the column by field name;
        /// views of other kinds and views without that column are skipped. Hiding also removes the
        /// column from the customization form, so the user cannot show it again from there.
        /// </summary>
        protected void ShowColumn(string columnName, bool show)
        {
            foreach(var view in GridControl.Views)
            {
                var gridView = view as GridView;
                if(gridView != null)
                {
                    var column = gridView.Columns.ColumnByFieldName(columnName);
                    if(column != null)
                        column.Visible = column.OptionsColumn.ShowInCustomizationForm = show;
                }
            }
        }

        /// <summary>
        /// Only GridView instances are made read-only; other view types in the Views collection
        /// keep their behaviour.
        /// </summary>
        private void SetGridControlViewsReadOnly()
        {
            foreach(var view in GridControl.Views)
            {
                var gridView = view as GridView;
                if(gridView != null)
                {
                    gridView.OptionsBehavior.ReadOnly = true;
                }
            }
        }

        private bool ShouldGridViewBeReadonly()
        {
            // Read-only mode depends on the view model disabling the grid view, and needs a grid
            // to apply to.
            return GridControl != null && !ViewModel.EnableGridView;
        }

        private bool CanDeleteRows()
        {
            // Deleting needs all three: a grid, the AllowDeleteRows switch and the view model's
            // delete right.
            return GridControl != null && AllowDeleteRows && ViewModel.HasLöschenRecht;
        }

        protected void AddControl(Control control)
        {
            if(control == null)
                return;

            // The hosted control fills this control completely.
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
        }

        #region ViewModel

        private void InitEvents()
        {
            // Maps the record id to a key index through the view model, converts that index to a
            // grid row handle, focuses the row and scrolls to it. Nothing happens if the main view
            // is not a ColumnView.
            ViewModel.SelectRow += id =>
                                   {
                                       var columnView = this.GridControl.MainView as ColumnView;
                                       if(columnView == null)
                                           return;

                                       var rowKey = ViewModel.GetKeyIndexOf(id);
                                       var rowHandle = columnView.GetRowHandle(rowKey);
                                       columnView.FocusedRowHandle = rowHandle;
                                       BringRowToFrontInGridView(columnView, rowHandle);
                                   };

            DisableUpdateWhileExecute(ViewModel.LoadCommand, ViewModel.SaveCommand);
        }

        private void BringRowToFrontInGridView(ColumnView columnView, int handle)
        {
            var gridView = columnView as GridView;
            if(gridView == null)
                return;
            // MakeRowVisible alone would only bring the row into view; setting TopRowIndex to its
            // visible index places it at the top of the visible rows.
            gridView.MakeRowVisible(handle);
            gridView.TopRowIndex = gridView.GetVisibleIndex(handle);
        }

        /// <summary>
        /// Deaktiviert die Databindung, während eines Commands ausgeführt wird
        /// </summary>
        /// <param name="commands"></param>
        private void DisableUpdateWhileExecute(params DefaultCommand[] commands)
        {
            // Local functions adapt the virtual update methods to the command event signatures.
            // They are never detached, so each call of this method adds one more
            // BeginUpdate/EndUpdate pair per command.
            void BeginUpdate(object _, CancelEventArgs __) => this.BeginUpdate();
            void EndUpdate(object _, EventArgs __) => this.EndUpdate();

            foreach(var command in commands)
            {
                command.Executing += BeginUpdate;
                command.Executed += EndUpdate;
            }
        }

        #endregion


        #region IUpdateMethods
        protected virtual void BeginUpdate()
        {
            GridControl?.BeginUpdate();
        }

        protected virtual void EndUpdate()
        {
            GridControl?.EndUpdate();
        }
        #endregion

        #region Creation
        /// <summary>
        /// Derived classes must override this unless every caller passes a view model to the
        /// constructor.
        /// </summary>
        protected virtual TViewModel CreateViewModel()
        {
            throw new NotImplementedException("Bitte noch ein ViewModel definieren");
        }

        protected virtual void InitDataBinding(INotifyPropertyChanged notify)
        {
            // Only a change notification for DataSource triggers a rebind; other property names
            // are ignored, and the handler stays attached for the life of the view model.
            void BindToGridControl(INotifyPropertyChanged b) => b.PropertyChanged += (_, e) =>
                                                                                     {
                                                                                         if(e.PropertyName == nameof(ViewModel.DataSource))
                                                                                             RefreshDataSource();
                                                                                     };

            if(GridControl != null)
                BindToGridControl(notify);
        }

        /// <summary>
        /// Called inside the grid's update bracket right after the new data source has been
        /// assigned.
        /// </summary>
        protected virtual void OnAfterDataSourceSet()
        {
        }

        /// <summary>
        /// The generator is built immediately, so the Lazy only wraps an existing instance; its
        /// WriteContent output is routed to WriteReport.
        /// </summary>
        protected virtual Lazy<IReportGenerator> CreateReportGenerator()
        {
            var reportInfo = new ReportInfo(this);
            var generator = new ReportGenerator(this, reportInfo);
            generator.WriteContent += (_, e) => WriteReport(e.Value);
            return new Lazy<IReportGenerator>(() => generator);
        }

        protected Lazy<IUserCommunicator> CreateUserCommunicator()
        {
            return CoreFactory.CreateUserCommunicatorLazy(this);
        }

        #endregion

        protected override BindingManagerBase _bm
        {
            // When the base class holds no binding manager, the one for the grid's current data
            // source is used, which requires GridControl to be set.
            get => base._bm ?? GridControl.BindingContext[GridControl.DataSource];
            set => base._bm = value;
        }

        #endregion

        public override void OnAktualisieren()
        {
            // Validation errors in the view model are cleared before the base refresh runs.
            Command.Execute(this.ViewModel.ResetErrorsCommand);
            base.OnAktualisieren();
        }

        public override bool HasChanges()
        {
            return ViewModel.HasChanges;
        }

        public override void SaveChanges()
        {
            Command.Execute(this.ViewModel.SaveCommand);
        }

        public override void SetSelect(Core.Forms.Controls.SelectEventArgs e)
        {
            // The selection is kept in _currentelem and the view model loads for the selected
            // element id.
            _currentelem = e;
            Command.Execute(ViewModel.LoadCommand, e.ElementId);
        }

        protected override void Requery()
        {
            Command.Execute(ViewModel.LoadCommand);
        }

        protected override void DoPrint(bool voransicht)
        {
            Command.Execute(ViewModel.PrintCommand, voransicht);
        }

        protected override void Merge()
        {
            var view = GridControl.FocusedView as GridView;
            var selectedRows = view.GetSelectedRows();
            // Exactly one selected row in the focused view is required; zero or several rows only
            // produce an error message.
            switch(selectedRows.Length)
            {
                case 0:
                    ErrorMessage(ml.ml_string(2218, "Bitte wählen Sie eine Zeile aus, die Sie verschmelzen wollen."));
                    break;
                case 1:
                    var view1 = view.GetRow(selectedRows[0]);
                    DataRow dataRow = (view1 as DataRowView)?.Row;
                    // A row exposed as IDataRow supplies its own DataRow, otherwise the
                    // DataRowView's row is used. A row without an ID column is skipped silently.
                    if(!(view1 is IDataRow dataRow2))
                    {
                        if(dataRow?.Table.Columns.Contains("ID") == true)
                        {
                            ExecuteMerge(dataRow);
                        }
                    }
                    else
                    {
                        var row = dataRow2.Row;

                        if (row?.Table.Columns.Contains("ID") == true)
                        {
                            ExecuteMerge(row);
                        }
                    }
                    break;
                default:
                    ErrorMessage(ml.ml_string(2219, "Sie dürfen nur eine Zeile zum Verschmelzen auswählen."));
                    break;
            }
        }

        private void ExecuteMerge(DataRow row)
        {
            var args = CreateSelectArgs(row);

            try
            {
                // Failures of the merge command are shown to the user as a message instead of
                // propagating.
                Command.Execute(ViewModel.MergeCommand, args);
            }
            catch(Exception ex)
            {
                ErrorMessage(ex.Message);
            }
        }

        private ISelectArgs CreateSelectArgs(DataRow row)
        {
            string formName = Core.Forms.FormName.IdentName(FindForm());
            // The ID cell is unboxed directly, so it must hold an Int32. Any other value, DBNull
            // included, throws here, before the try block in ExecuteMerge.
            var id = (int) row["ID"];
            return new Core.Forms.Controls.SelectEventArgs(formName, id);
        }

        private void RefreshDataSource()
        {
            try
            {
                GridControl.BeginUpdate();
                // Clearing DataSource before assigning it makes the assignment a real change even
                // when ViewModel.DataSource returns the same object as before.
                GridControl.DataSource = null;
                GridControl.DataSource = ViewModel.DataSource;

                OnAfterDataSourceSet();
            }
            finally
            {
                GridControl.EndUpdate();
            }
        }
    }
}
