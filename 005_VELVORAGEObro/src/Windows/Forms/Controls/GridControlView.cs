/*
 * Hosts a child control that supplies a DevExpress GridControl and connects that grid to a
 * GridViewModel. The constructor sets up the settings manager and the view model, takes the grid
 * from the control when none is passed, docks the control and builds a grid report. When the
 * control becomes ready for loading, a DataSource property change on the view model rebinds the
 * grid. The SelectRow event and the load, save and validate commands are hooked up at that point.
 * The first data load waits until the settings controller raises Restoring or
 * CreatingDefaultSettings. InitializeForFirstUsage then sets up row deletion, read-only mode and
 * the context menu, and the base-class overrides route refresh, save, select, print and merge to
 * view model commands.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Contracts.Views;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms.Services;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GridControlView<TViewModel> : GBControl, IDetailSettingsView, IViewModelProvider where TViewModel : GridViewModel
    {
        /// <summary>
        /// The hosted control from the constructor, which may be null. InitGridControl passes it to
        /// the standard context menu setup.
        /// </summary>
        private readonly Control control;

        /// <summary>
        /// Passed to the delete-rows initializer when InitGridControl runs, so a subclass has to
        /// assign it before that call.
        /// </summary>
        protected Func<bool> askForDeleteItem;

        public TViewModel ViewModel { get; private set; }

        [DefaultValue(null)]
        public GridControl GridControl { get; set; }

        [DefaultValue(true)]
        public bool AllowDeleteRows { get; set; } = true;

        public GridControlView(TViewModel viewModel = null, Control control = null, GridControl gridControl = null)
        {
            // In designer mode nothing is set up. ViewModel, GridControl and the get-only
            // SettingsControlManager all stay null.
            if (System.Windows.Forms.Designer.DesignMode)
            {
                return;
            }

            this.control = control;

            SettingsControlManager = new VELVORA.GEObüro.Forms.Settings.SettingsControlManager(this, null, "2F50EFC5-84C1-4006-AA95-7237D55471D8", null);

            // The base CreateViewModel throws, so a caller must pass a view model or a subclass
            // must override CreateViewModel.
            ViewModel = viewModel ?? CreateViewModel();

            // A grid passed explicitly takes precedence over one exposed by the control through
            // IGridControlProvider.
            if (gridControl == null)
            {
                if (control is IGridControlProvider gridControlProvider)
                {
                    gridControl = gridControlProvider.GridControl;
                }
            }
            // This can still be null. Every grid helper below guards with ExistGridControl for
            // that reason.
            GridControl = gridControl;

            AddControl(control);

            Report = new GridControlReport(GridControl);
        }

        public VELVORA.GEObüro.Forms.Settings.SettingsControlManager SettingsControlManager { get; }

        protected ISettingsController SettingsController => SettingsControlManager.SettingsController;

        object IViewModelProvider.ViewModel => ViewModel;

        public event Action<INotifyPropertyChanged> AfterBinding;

        /// <summary>
        /// Binding is set up first so that DataSource changes raised by the first load reach the
        /// grid. The settings hooks that trigger that load are registered last.
        /// </summary>
        protected override void OnReadyForLoadingChanged()
        {
            INotifyPropertyChanged notify = ViewModel;

            InitDataBinding(notify);
            
            AfterBinding?.Invoke(notify);

            
            InitEvents();

            RegisterLoadForSettingsRestoring();
            

            base.OnReadyForLoadingChanged();
        }

        /// <summary>
        /// Whichever of the two settings events fires first runs LoadData, and LoadData removes
        /// both handlers. The load therefore happens once per registration.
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
        /// IsInitialising is true only while the load runs on the default-settings path. The
        /// finally block resets it even if the load command throws.
        /// </summary>
        private void SettingsController_CreatingDefaultSettings1(object sender, EventArgs e)
        {
            try
            {
                ViewModel.IsInitialising = true;
                LoadData();
            }
            finally
            {
                ViewModel.IsInitialising = false;
            }
        }

        private void SettingsController_Restoring(object sender, CancelEventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            // Unsubscribing before the command runs means a later Restoring or
            // CreatingDefaultSettings event does not trigger a second load.
            UnRegisterLoadForSettingsRestoring();
            Command.Execute(ViewModel.LoadCommand);
        }

        public override void InitializeForFirstUsage()
        {
            // The view model finishes its setup before the base initialization and before the grid
            // is configured.
            ViewModel.InitAfterBinding();

            base.InitializeForFirstUsage();

            InitGridControl();

        }

        protected virtual void InitGridControl()
        {
            if (!ExistGridControl())
            {
                return;
            }

            // Deleting by key needs all three: a grid, AllowDeleteRows, and HasLöschenRecht on the
            // view model.
            if (CanDeleteRows())
            {
                new GridControlDeleteRowsByKeyInitializer(GridControl, null, askForDeleteItem);
            }

            // The grid views become read-only when the view model reports EnableGridView as false.
            if (ShouldGridViewBeReadonly())
            {
                SetGridControlReadOnly();
            }

            AddStandardContextMenuToGridControl.Process(control);
        }

        protected void SetGridControlReadOnly()
        {
            if (!ExistGridControl())
            {
                return;
            }

            try
            {
                // These are the virtual BeginUpdate/EndUpdate, so a subclass override also applies
                // to this read-only switch.
                BeginUpdate();

                SetGridControlViewsReadOnly();
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// zeigt die angegebene Column im GridView an oder versteckt sie
        /// </summary>
        protected void ShowColumn(string columnName, bool show)
        {
            if (!ExistGridControl())
            {
                return;
            }

            // Every GridView in Views is checked, including detail views. Views without a column
            // of that field name are skipped.
            foreach (var view in GridControl.Views)
            {
                if (view is GridView gridView)
                {
                    var column = gridView.Columns.ColumnByFieldName(columnName);
                    if (column != null)
                    {
                        // One flag drives both settings. A hidden column is therefore also removed
                        // from the customization form, and the user cannot bring it back from
                        // there.
                        column.Visible = column.OptionsColumn.ShowInCustomizationForm = show;
                    }
                }
            }
        }

        /// <summary>
        /// stellt die Views der GridControl schreibgeschützt ein
        /// </summary>
        private void SetGridControlViewsReadOnly()
        {

            if (!ExistGridControl())
            {
                return;
            }

            foreach (var view in GridControl.Views)
            {
                if (view is GridView gridViewTemp)
                {
                    gridViewTemp.OptionsBehavior.ReadOnly = true;
                }
            }
        }

        private bool ShouldGridViewBeReadonly()
        {
            return ExistGridControl() && !ViewModel.EnableGridView;
        }

        private bool CanDeleteRows()
        {
            return ExistGridControl() && AllowDeleteRows && ViewModel.HasLöschenRecht;
        }

        protected void AddControl(Control control)
        {
            if (control is null)
            {
                return;
            }

            control.Dock = System.Windows.Forms.DockStyle.Fill;
            Controls.Add(control);
        }

        private void InitEvents()
        {
            // The key is turned into a data source index with GetKeyIndexOf and then into a row
            // handle. The handle can differ from the index once the view is sorted or grouped.
            ViewModel.SelectRow += id =>
            {
                if (!ExistGridControl())
                {
                    return;
                }

                // Only MainView is used. The pattern fails, and the handler returns, when MainView
                // is null or not a ColumnView.
                if ((GridControl.MainView as ColumnView) is not { } gridView)
                {
                    return;
                }

                var index = ViewModel.GetKeyIndexOf(id);
                var rowHandle = gridView.GetRowHandle(index);
                gridView.FocusedRowHandle = rowHandle;
                BringRowToFrontInGridView(gridView, rowHandle);
                return;
            };

            DisableUpdateWhileExecute(ViewModel.LoadCommand,
                                      ViewModel.SaveCommand,
                                      ViewModel.ValidateCommand);
        }

        private bool ExistGridControl()
        {
            return GridControl != null;
        }

        private void BringRowToFrontInGridView(ColumnView columnView, int handle)
        {
            // Only a GridView can be scrolled this way. Other column views just keep the focused
            // row set by the caller.
            if (columnView is not GridView view)
            {
                return;
            }

            view.MakeRowVisible(handle);

            var index = view.GetVisibleIndex(handle);

            // Setting TopRowIndex to the row's visible index scrolls the row to the first visible
            // position, not just somewhere on screen.
            view.TopRowIndex = index;
        }

        private void DisableUpdateWhileExecute(params DefaultCommand[] commands)
        {
            foreach (DefaultCommand command in commands)
            {
                // Each command brackets its execution with BeginUpdate and EndUpdate, so the grid
                // repaints once after a load, save or validate.
                command.Executing += (_, __) => BeginUpdate();
                command.Executed += (_, __) => EndUpdate();
            }
        }

        protected virtual void BeginUpdate()
        {
            if (!ExistGridControl())
            {
                return;
            }
            BeginUpdate(GridControl);
        }
        /// <summary>
        /// These overloads take an explicit grid and do not check for null, so the caller must pass
        /// an existing grid.
        /// </summary>
        protected void BeginUpdate(GridControl gridControl)
        {
            gridControl.BeginUpdate();
        }

        protected virtual void EndUpdate()
        {
            if (!ExistGridControl())
            {
                return;
            }
            EndUpdate(GridControl);
        }

        protected void EndUpdate(GridControl gridControl)
        {
            gridControl.EndUpdate();
        }

        protected virtual TViewModel CreateViewModel()
        {
            throw new NotImplementedException("Bitte noch ein ViewModel definieren");
        }

        protected virtual void InitDataBinding(INotifyPropertyChanged notify)
        {
            if (ExistGridControl())
            {
                BindToGridControl(notify);
            }
        }

        private void BindToGridControl(INotifyPropertyChanged o)
        {
            o.PropertyChanged += (_, e) =>
            {
                // Only a change of DataSource rebinds the grid. All other property notifications
                // are ignored.
                if (e.PropertyName == nameof(ViewModel.DataSource))
                {
                    SetGridControlDataSource();
                }
            };
        }

        protected virtual void OnAfterDataSourceSet()
        { }

        private void SetGridControlDataSource()
        {
            try
            {
                GridControl.BeginUpdate();

                // Clearing first makes the grid see a change even when the view model hands back
                // the same object again.
                GridControl.DataSource = null;
                GridControl.DataSource = ViewModel.DataSource;
                // The subclass hook runs inside the update block, so its adjustments are painted
                // together with the new data.
                OnAfterDataSourceSet();
            }
            finally
            {
                GridControl.EndUpdate();
            }
        }

        protected virtual Lazy<IReportGenerator> CreateReportGenerator()
        {
            ReportInfo reportInfo = new ReportInfo(this);
            // The generator is built right away. The Lazy only wraps this existing instance, and
            // its WriteContent event is forwarded to WriteReport.
            ReportGenerator reportGenerator = new ReportGenerator(this, reportInfo);
            reportGenerator.WriteContent += (_, e) => WriteReport(e.Value);

            return new Lazy<IReportGenerator>(() => reportGenerator);
        }

        protected Lazy<IUserCommunicator> CreateUserCommunicator()
        {
            return CoreFactory.CreateUserCommunicatorLazy(this);
        }

        #region Interface Overrides

        protected override BindingManagerBase _bm
        {
            // If the base has no binding manager, the grid's BindingContext for its current
            // DataSource is used. This lookup is repeated on every read, so it follows data source
            // changes.
            get => base._bm ?? (GridControl as Control)?.BindingContext[GridControl.DataSource];
            set => base._bm = value;
        }
        
        public override void OnAktualisieren()
        {
            Command.Execute(ViewModel.ResetCommand);
            base.OnAktualisieren();
        }

        public override bool HasChanges() => ViewModel.HasChanges;

        public override void SaveChanges()
        {
            Command.Execute(ViewModel.SaveCommand);
            // After saving, lookup edits are marked for reload with a null argument.
            MarkForLookUpEditReload(null);
        }

        public override void SetSelect(SelectEventArgs e)
        {
            // The selection arguments are stored in the base field before the load runs with the
            // element id.
            base._currentelem = e;
            Command.Execute(ViewModel.LoadCommand, e.ElementId); 
        }

        protected override void Requery()
        {
            Command.Execute(ViewModel.LoadCommand);
        }

        protected override void DoPrint(bool voransicht)
        {
            if (voransicht)
            {
                Command.Execute(ViewModel.PreviewCommand);
            }
            else
            {
                Command.Execute(ViewModel.PrintCommand);
            }
        }

        protected override void Merge()
        {
            // The cast expects the focused view to be a GridView.
            GridView grd = (GridView)GridControl.FocusedView;
            int[] sel = grd.GetSelectedRows();

            // Exactly one selected row is required. For example, zero rows shows message 2218,
            // three rows shows 2219, and one row goes on to the merge.
            switch (sel.Length)
            {
                case 0:
                    ErrorMessage(ml.ml_string(2218, "Bitte wählen Sie eine Zeile aus, die Sie verschmelzen wollen."));
                    break;
                case 1:
                    var row = grd.GetRow(sel[0]);
                    DataRow dataRow = (row as DataRowView)?.Row;
                    // An IDataRow wrapper takes precedence over a DataRowView. If neither yields a
                    // row with an ID column, nothing happens and no message is shown.
                    if (row is IDataRow rowData)
                    {
                        dataRow = rowData.Row;
                    }
                    if (dataRow?.Table.Columns.Contains("ID") == true)
                    {
                        ExecuteMerge(dataRow);
                    }
                    break;
                default:
                    ErrorMessage(ml.ml_string(2219, "Sie dürfen nur eine Zeile zum Verschmelzen auswählen."));
                    break;
            }
        }

        private void ExecuteMerge(DataRow row)
        {
            ISelectArgs args = CreateSelectArgs(row);

            // Errors from the merge command are shown as an error message and not rethrown.
            try
            {
                Command.Execute(ViewModel.MergeCommand, args);
            }
            catch (Exception ex)
            {
                ErrorMessage(ex.Message);
            }
        }

        private ISelectArgs CreateSelectArgs(DataRow row)
        {
            var sender = FormName.IdentName(FindForm());
            // The unboxing cast needs the ID column to hold an int. Any other type throws before
            // the command runs.
            var id = (int)row["ID"];
            return new SelectEventArgs(sender, id);

        }

        #endregion
    }
}
