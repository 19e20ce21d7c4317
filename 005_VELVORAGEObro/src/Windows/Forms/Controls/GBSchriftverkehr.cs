/*
 * Edits a list of correspondence items in one grid, wires the print, create, preview and delete
 * commands from the view model into the form menu, and feeds the view model the selection that
 * those commands act on. Each new data source from the view model triggers a rebind. The rebind
 * suspends distinct data collection, then lazily creates the template auto-fill behavior, and then
 * hooks column-position and command-invalidation handlers without duplicating them. Those handlers
 * defer their work with BeginInvoke, then set SelectedRow and SelectedRows and raise
 * CanExecuteChanged on three commands. The class also serves as the grid's IExecutor: it blocks
 * the template column and the "GBVorlage" table and passes every other request to the injected
 * executor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Behaviors;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Schriftverkehr;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using Autofac;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Registered as the column manager's IExecutor so that requests from the grid pass through the
    /// filtering in CanExecute and Execute.
    /// </summary>
    public class GBSchriftverkehr : GBSchriftverkehrBase, IExecutor
    {
        /// <summary>
        /// The executor that receives every request this class does not block.
        /// </summary>
        private readonly IExecutor executor;
        /// <summary>
        /// Factory that builds the template auto-fill behavior for a grid view. InitAutoFill calls
        /// it at most once.
        /// </summary>
        private readonly Func<GridView, VorlagenAutoFillGridDefaultValuesBehavior> defaultValuesBehavior;
        private GridControlBarSettingsInitializer barSettingsInitializer;
        /// <summary>
        /// Unregistered around every rebind and registered again afterwards.
        /// </summary>
        private GridViewDistinctDataInitializer distinctInitializer;
        private VorlagenAutoFillGridDefaultValuesBehavior vorlagenAutoFillGridDefaultValuesBehavior;
        private SchriftverkehrControl SchriftverkehrControl => (SchriftverkehrControl)MainControl;
        public override string Typ { get => "Auftrag"; }

        public GBSchriftverkehr(
            SchriftverkehrViewModel viewModel,
            SchriftverkehrControl control,
            IExecutor executor,
            Func<GridView, VorlagenAutoFillGridDefaultValuesBehavior> defaultValuesBehavior,
            IGEObüroParameter parameter) : base(viewModel, control)
        {
            this.executor = executor;
            this.defaultValuesBehavior = defaultValuesBehavior;
            // The settings manager calls back later; AddSettingsItems also stores the bar settings
            // initializer.
            SettingsControlManager.QueryItems += (provider) => AddSettingsItems(provider);

            InitNavigator();
            InitPolicies();
            InitForeignKeyColumnNames();
            InitExecutor();
            InitDistinctData();
            InitActiveLoaderfilter();
            LoadUserIdIntoBearbeiterLookUpForDefaultValue(control, parameter);

            // Adds a menu entry bound to the view model's edit template command; the instance is
            // not kept.
            _ = new AddVorlageBearbeitenToMenu(this, viewModel.EditTemplateCommand);
        }

        protected override object GetPrintValues()
        {
            // Printing uses the visible rows in grid order, leaving out rows without a template.
            return GetVisibleSchriftverkehrsItemsInCorrectOrder();
        }

        private void InitNavigator()
        {
            AutoUpdateNavigator = true;
        }

        private void InitPolicies()
        {
            // Wraps a SchriftverkehrPolicy in a default policy manager and applies it to the grid
            // view's columns.
            var defaultManager = new Core.Security.DefaultPolicyManager(new SchriftverkehrPolicy());
            this.SchriftverkehrControl.AutoGridColumnManager.SetPolicyManager(SchriftverkehrControl.GridView, defaultManager);
        }

        private void InitForeignKeyColumnNames()
        {
            // Maps the address, template and editing user columns to their foreign key lookups.
            SchriftverkehrControl.AddForeignKey(nameof(ISchriftverkehrsItem.AdresseId), "#Adresse");
            SchriftverkehrControl.AddForeignKey(nameof(ISchriftverkehrsItem.Vorlage), "#Vorlage");
            SchriftverkehrControl.AddForeignKey(nameof(ISchriftverkehrsItem.BenutzerBearbeiterId), "#Benutzer#Bearbeiter");
        }

        private void InitAutoFill()
        {
            // Only the first call creates the behavior. Later rebinds keep that instance, so it is
            // never attached to the view twice.
            if (this.vorlagenAutoFillGridDefaultValuesBehavior == null)
            {
                this.vorlagenAutoFillGridDefaultValuesBehavior = this.defaultValuesBehavior(this.SchriftverkehrControl.GridView);
            }
        }

        private void InitExecutor()
        {
            // Registers this instance as IExecutor in the column manager's Autofac container.
            // SingleInstance returns the same object on every resolve, and ExternallyOwned keeps
            // the container from disposing it.
            SchriftverkehrControl.AutoGridColumnManager.ContainerBuilder.Register(c => this).As<IExecutor>().ExternallyOwned().SingleInstance();
        }

        private void InitDistinctData()
        {
            // Sets up distinct values for the template, editing user and address type columns of
            // the grid view.
            distinctInitializer = new GridViewDistinctDataInitializer(SchriftverkehrControl.GridView, null,
                nameof(ISchriftverkehrsItem.Vorlage),
                nameof(ISchriftverkehrsItem.BenutzerBearbeiterId),
                nameof(ISchriftverkehrsItem.Adresstyp));
        }

        private void LoadUserIdIntoBearbeiterLookUpForDefaultValue(SchriftverkehrControl control, IGEObüroParameter parameter)
        {
            // Before each load of the column data, the current user's id is added as a string to
            // the "GBBenutzer#Bearbeiter" filter list. The Contains check stops repeated loads
            // from adding it more than once.
            control.AutoGridColumnInitializer.BeforeLoad += (_, __) 
                => 
                {
                    var filterList = control.AutoGridColumnManager.RepositoryItemAdapter.GetFilterListFor("GBBenutzer#Bearbeiter");
                    var userId = parameter.UserID.ToString();
                    if (!filterList.Contains(userId))
                    {
                        filterList.Add(userId);
                    }
                };
        }

        private void InitActiveLoaderfilter()
        {
            SchriftverkehrControl.AutoGridColumnInitializer.ActiveLoaderFilter = true;
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);

            // Runs here rather than in the constructor because it needs the hosting form from
            // FindForm.
            RegisterContextMenu();

            var dataBinder = new ControlDataBinder(notify);
            dataBinder.BindTo(SchriftverkehrControl.Datum, "Datum", nameof(DateEdit.EditValue));

            var mm = FormDetail.MenuManager;
            // The print button runs the form's print command but takes its enabled state from the
            // document create command.
            var printCommand = new DefaultCommand(FormDetail.PrintCommand, _ => ViewModel.DocumentCreateCommand.CanExecute(_));

            mm.barButtonItemDokumentDrucken.Command = printCommand;
            mm.barButtonItemDokumentErzeugen.Command = ViewModel.DocumentCreateCommand;
            mm.barButtonItemLöschen.Command = ViewModel.DeleteCommand;
            mm.barButtonItemDokumentvorschau.Command = ViewModel.DocumentPreviewCommand;

            // After a document is created the grid data is refreshed so changed rows show their
            // new values.
            ViewModel.DocumentCreateCommand.Executed += (_, __) => SchriftverkehrControl.GridView.RefreshData();
            // Forwards state changes of the create command, so the print button is enabled and
            // disabled together with it.
            ViewModel.DocumentCreateCommand.CanExecuteChanged += (_, __) => printCommand.RaiseCanExecuteChanged();

            notify.PropertyChanged += (_, __) => ExecuteBindingFor(__.PropertyName);
        }

        private List<ISchriftverkehrsItem> GetVisibleSchriftverkehrsItemsInCorrectOrder()
        {
            var gridView = SchriftverkehrControl.GridView;
            // RowCount counts the rows the view shows. GetVisibleRowHandle turns each visible
            // index into a row handle in display order, so sorting and filtering are respected.
            var rowCount = gridView.RowCount;

            var itemsToWrite = new List<ISchriftverkehrsItem>();
            for (int i = 0; i < rowCount; i++)
            {
                var rowHandle = gridView.GetVisibleRowHandle(i);
                // Group rows are skipped; only data rows carry an item.
                if (gridView.IsDataRow(rowHandle))
                {
                    var schriftverkehrsItem = (ISchriftverkehrsItem)gridView.GetRow(rowHandle);

                    // Rows without a template cannot be used for a document and are left out.
                    if (string.IsNullOrEmpty(schriftverkehrsItem.Vorlage))
                    {
                        continue;
                    }

                    itemsToWrite.Add(schriftverkehrsItem);
                }
            }
            return itemsToWrite;
        }

        private void RegisterContextMenu()
        {
            var form = (VELVORAForm)FindForm();

            SchriftverkehrControl.GridControl.CreateOrGetContextMenu()
                .AddRowHeaderMonitor()
                .AddStandard(SchriftverkehrControl.GridControl, SchriftverkehrControl.AutoGridColumnManager)
                .AddAdresse(SchriftverkehrControl.GridView, form, () => ViewModel.DataSource, OnAktualisieren);
        }

        private void ExecuteBindingFor(string propertyName)
        {
            // Only a new DataSource causes a rebind; other property changes are ignored here.
            if (propertyName == nameof(ViewModel.DataSource))
            {
                try
                {
                    // Distinct data collection is paused while the grid is cleared and refilled,
                    // and the finally block turns it back on after EndUpdate.
                    distinctInitializer.Unregister();

                    SchriftverkehrControl.GridControl.BeginUpdate();
                    SchriftverkehrControl.GridControl.DataSource = null;
                    SchriftverkehrControl.GridControl.DataSource = ViewModel.DataSource;
                }
                finally
                {
                    SchriftverkehrControl.GridControl.EndUpdate();
                    distinctInitializer.Register();
                    // These steps run after each rebind, and the rebind may also have created the
                    // columns. InitAutoFill runs at most once, and the two register methods guard
                    // against subscribing twice.
                    InitAutoFill();
                    InitColumnPositionChanged();
                    RegisterForCommandInvalidate();
                }
            }
        }

        private void RegisterForCommandInvalidate()
        {
            ColumnView gridView = SchriftverkehrControl.GridView;

            // Removing each handler before adding it keeps a single subscription, although this
            // runs on every DataSource change.
            gridView.CellValueChanged -= GridView_CellValueChanged_CommandInvalidate;
            gridView.CellValueChanged += GridView_CellValueChanged_CommandInvalidate;

            gridView.FocusedColumnChanged -= GridView_FocusedColumnChanged_CommandInvalidate;
            gridView.FocusedColumnChanged += GridView_FocusedColumnChanged_CommandInvalidate;

            gridView.FocusedRowChanged -= GridView_FocusedRowChanged_SetSelectedRow;
            gridView.FocusedRowChanged += GridView_FocusedRowChanged_SetSelectedRow;

            gridView.ColumnFilterChanged -= GridView_ColumnFilterChanged_CommandInvalidate;
            gridView.ColumnFilterChanged += GridView_ColumnFilterChanged_CommandInvalidate;

            // Ending a sort also changes the visible order, so it reuses the filter-change
            // handler.
            gridView.EndSorting -= GridView_ColumnFilterChanged_CommandInvalidate;
            gridView.EndSorting += GridView_ColumnFilterChanged_CommandInvalidate;

            void GridView_CellValueChanged_CommandInvalidate(object sender, CellValueChangedEventArgs e)
            {
                // Among cell edits, only a change to the template column can change which rows
                // count as selected.
                if (e.Column.FieldName != nameof(ISchriftverkehrsItem.Vorlage))
                {
                    return;
                }
                SetRows();
            }

            void GridView_FocusedRowChanged_SetSelectedRow(object sender, FocusedRowChangedEventArgs e)
            {
                SetRows();
            }

            void GridView_ColumnFilterChanged_CommandInvalidate(object sender, EventArgs e)
            {
                SetRows();
            }

            void GridView_FocusedColumnChanged_CommandInvalidate(object sender, FocusedColumnChangedEventArgs e)
            {
                SetRows();
            }

            // Every handler ends up here.
            void SetRows()
            {
                // BeginInvoke posts the update to the UI message loop, so it runs after the
                // current grid event handler returns.
                BeginInvoke(new Action(() =>
                {
                    // The selection is set before the commands are told to re-evaluate, so
                    // CanExecute sees the new rows.
                    SetSelectedRow();
                    SetSelectedRows();
                    RaiseCommandCanExecuteChanged();
                }));
            }
        }

        private void SetSelectedRow()
        {
            // Null when the focused row is not an item or has no template.
            ViewModel.SelectedRow = GetSelectedRow();
        }

        private void SetSelectedRows()
        {
            // SelectedRows gets every visible row that has a template, not only rows the user has
            // highlighted.
            ViewModel.SelectedRows = GetVisibleSchriftverkehrsItemsInCorrectOrder();
        }

        private void InitColumnPositionChanged()
        {
            GridView gridView = SchriftverkehrControl.GridView;

            // With no columns yet there is nothing to read or watch, so the wiring waits for a
            // later rebind that has columns.
            if (gridView.Columns.Count > 0)
            {
                SetAdressTypColumnIsVisible();
                gridView.ColumnPositionChanged -= Gridview_ColumnPositionChanged;
                gridView.ColumnPositionChanged += Gridview_ColumnPositionChanged;
            }
        }

        private void Gridview_ColumnPositionChanged(object sender, EventArgs e)
        {
            SetAdressTypColumnIsVisible();
        }

        /// <summary>
        /// Copies the visibility of the address type column to the view model. If there is no such
        /// column, the value stays unchanged.
        /// </summary>
        private void SetAdressTypColumnIsVisible()
        {
            foreach (GridColumn col in SchriftverkehrControl.GridView.Columns)
            {
                if (col.FieldName == nameof(ISchriftverkehrsItem.Adresstyp))
                {
                    ViewModel.AdressTypColumnIsVisible = col.Visible;
                }
            }
        }

        private void RaiseCommandCanExecuteChanged()
        {
            ViewModel.EditTemplateCommand.RaiseCanExecuteChanged();
            ViewModel.DocumentPreviewCommand.RaiseCanExecuteChanged();
            ViewModel.DocumentCreateCommand.RaiseCanExecuteChanged();
        }

        protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
        {
            settingItemProvider.Add(SchriftverkehrControl.GridControl, "11172359-6424-460A-9DA3-CBEC913E9E96", name: "Schriftverkehrliste");
            // The returned bar settings initializer is stored and then given predefined bar
            // settings from "Schriftverkehr.xml".
            barSettingsInitializer = settingItemProvider.Add(SchriftverkehrControl.Bar, SchriftverkehrControl.GridControl, "4A66E8AE-20B1-4456-8C50-12CAD9ABC494");
            _ = new PredefinedBarsettingsInitializer(barSettingsInitializer, "Schriftverkehr.xml");
        }

        private ISchriftverkehrsItem GetSelectedRow()
        {
            // The 'as' cast gives null for group rows or no focus, and those, like rows without a
            // template, count as no selection.
            var selectedItem = SchriftverkehrControl.GridView.FocusedRowObject as ISchriftverkehrsItem;
            if (selectedItem == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(selectedItem.Vorlage))
            {
                return null;
            }
            return selectedItem;
        }

        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();
            // Auto-loading is switched on only when the hosting form is a FormDetail. With no form
            // or another form type, nothing changes.
            var form = FindForm();
            if (form != null)
            {
                var detail = form as FormDetail;
                if (detail != null)
                {
                    detail.AutoLoad = true;
                }
            }
        }

        /// <summary>
        /// The template column is never executable from the grid; any other field is decided by the
        /// inner executor.
        /// </summary>
        public bool CanExecute(string fieldName)
        {
            if (fieldName == "Vorlage")
            {
                return false;
            }

            return executor.CanExecute(fieldName);
        }

        /// <summary>
        /// Requests for the "GBVorlage" table are silently ignored; any other table is passed on.
        /// </summary>
        public void Execute(string tableName, object id)
        {
            if (tableName == "GBVorlage")
            {
                return;
            }

            executor.Execute(tableName, id);
        }

        public bool ExecuteOnDoubleClick => executor.ExecuteOnDoubleClick;
    }
}
