/*
 * Two DevExpress grid views are defined here: a receivables list and a user list.
 * GBForderungsliste ties filter editors, a date picker and reminder-level check boxes to its view
 * model. It stores layout settings under fixed ids and holds back loading until those settings are
 * restored. It also shows the result grid, prints it through a lazily created report and adds row
 * context menus. GBBenutzer shows users with a readable locked-status column, runs a directory
 * sync command and registers itself as the executor that grid cells use for navigation.
 */
using System.Collections.Generic;
using Autofac;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Forderungsliste;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Services;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Vorgangs;
using VELVORA.GEObüro.GBBenutzer;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using ML = VELVORA.GEObüro.ML.ml;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Windows.Forms;
using static VELVORA.Core.Forms.Views.WaitView;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Several setup steps depend on order: data binding and context menus run in InitDataBinding,
    /// and data loading waits for settings to be restored.
    /// </summary>
    public class GBForderungsliste : GridControlView<ForderungslisteViewModel>
    {
        private readonly ForderungslisteControl forderungslisteControl;
        private readonly Lazy<ForderungslisteReport> forderungslisteReport;
        private readonly VorgangsManager vorgangsManager;
        private readonly VELVORA.GEObüro.Services.TeilenService teilenService;
        private List<int> rowHandlesExpansionStates = new List<int>();
        private GridControlBarSettingsInitializer barSettingsInitializer;
        /// <summary>
        /// Built on first use by AttachEditorWrapper and released in Dispose, which sets it back to
        /// null.
        /// </summary>
        private Autofac.IContainer context;
        private System.ComponentModel.IContainer components;

        public GBForderungsliste(
            ForderungslisteControl forderungslisteControl,
            ForderungslisteViewModel forderungslisteViewModel,
            Lazy<ForderungslisteReport> forderungslisteReport,
            Lazy<VorgangsartRepository> vorgangsartRepository,
            Lazy<VorgangsartManager> vorgangsartManager,
            VorgangsManager vorgangsManager,
            VELVORA.GEObüro.Services.TeilenService teilenService)
            : base(forderungslisteViewModel, forderungslisteControl)
        {
            this.vorgangsManager = vorgangsManager;
            this.teilenService = teilenService;
            this.forderungslisteReport = forderungslisteReport;
            this.forderungslisteControl = forderungslisteControl;
            InitializeComponent();
            AttachEditorWrapper();
            InitForeignKeyColumns();
            AddClearAdressatButton();
            InitDateColumns();
            // Both initializers are created only for their effect on the grid and footer, and the
            // instances are not kept.
            new GridControlFeatureInitializer(this.forderungslisteControl.GridControl);
            new ForderungslisteGridViewFooterSummenInitializer(this.forderungslisteControl.AutoGridColumnInitializer, this.forderungslisteControl.GridView, forderungslisteViewModel);
            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
            Load += GBForderungsliste_Load_SetFocus;
            // The grid takes a new data source only through this handler, so a new result list
            // from the view model reaches the grid only when DataSourceForderungsliste is raised.
            ViewModel.PropertyChanged += (_, eventArgs) =>
            {
                ExecuteBindingFor(eventArgs.PropertyName);
            };
            forderungslisteControl.AutoGridColumnInitializer.AutoGridColumnManager.CustomConfigureColumn += AutoGridColumnManager_SetColumnEditFormat;
        }

        /// <summary>
        /// Sets formats only for Rechnungsbetrag, Betrag and Offen (currency) and Prozent (percent,
        /// with arguments false and 0); other columns keep their defaults. The cast requires these
        /// columns to use a RepositoryItemTextEdit, or an InvalidCastException is thrown.
        /// </summary>
        private void AutoGridColumnManager_SetColumnEditFormat(GridColumn column)
        {
            switch (column.FieldName)
            {
                case nameof(ForderungslisteItem.Rechnungsbetrag):
                case nameof(ForderungslisteItem.Betrag):
                case nameof(ForderungslisteItem.Offen):
                    new TextEditCurrencyFormatInitializer((RepositoryItemTextEdit)column.ColumnEdit);
                    break;
                case nameof(ForderungslisteItem.Prozent):
                    new TextEditProzentFormatInitializer((RepositoryItemTextEdit)column.ColumnEdit, false, 0);
                    break;
            }
        }


        private void ExecuteBindingFor(string propertyName)
        {
            if (propertyName == nameof(ViewModel.DataSourceForderungsliste))
            {
                forderungslisteControl.GridControl.DataSource = ViewModel.DataSourceForderungsliste;
            }
        }

        /// <summary>
        /// Pairs each id column name with a '#' target name, so the column manager can treat those
        /// columns as foreign keys.
        /// </summary>
        private void InitForeignKeyColumns()
        {
            var autoGridColumnManager = forderungslisteControl.AutoGridColumnInitializer.AutoGridColumnManager;
            autoGridColumnManager.ForeignKeyColumnNames.Add("VorgangId", "#Vorgang");
            autoGridColumnManager.ForeignKeyColumnNames.Add("RechnungId", "#Rechnung");
            autoGridColumnManager.ForeignKeyColumnNames.Add("AuftragId", "#Auftrag");
            autoGridColumnManager.ForeignKeyColumnNames.Add("FirmaId", "#Firma");
            autoGridColumnManager.ForeignKeyColumnNames.Add("AdresseId", "#Adresse");
            autoGridColumnManager.ForeignKeyColumnNames.Add("DokumentId", "#Dokument");
            autoGridColumnManager.ForeignKeyColumnNames.Add("MitarbeiterVerantwortlichId", "#Mitarbeiter");
            autoGridColumnManager.ForeignKeyColumnNames.Add("VorgangsartId", "#Vorgangsart");
        }

        /// <summary>
        /// Runs once, because it unsubscribes itself. It then waits for the parent form's Activated
        /// event, since focus set during Load would not stick. FindForm must return a form at this
        /// point.
        /// </summary>
        private void GBForderungsliste_Load_SetFocus(object sender, EventArgs e)
        {
            Load -= GBForderungsliste_Load_SetFocus;
            FindForm().Activated += Form_Activated_FocusAdressat;
        }

        /// <summary>
        /// Also unsubscribes itself, so the address editor gets focus only on the form's first
        /// activation.
        /// </summary>
        private void Form_Activated_FocusAdressat(object sender, EventArgs e)
        {
            ((Form)sender).Activated -= Form_Activated_FocusAdressat;
            forderungslisteControl.EditorWrapperAdressat.Focus();
        }

        /// <summary>
        /// Resolves the repository item adapter and executor from the lazily built container and
        /// attaches them to the address editor.
        /// </summary>
        private void AttachEditorWrapper()
        {
            if (context is null)
            {
                var builder = GEObüro.Editors.IoC.CreateBuilder();
                context = builder.Build();
            }
            var gEObüroRepositoryItemAdapter = context.Resolve<GEObüroRepositoryItemAdapter>();
            var executor = context.Resolve<IExecutor>();
            forderungslisteControl.EditorWrapperAdressat.Attach(gEObüroRepositoryItemAdapter, executor);
        }

        private void AddClearAdressatButton()
        {
            // The cast requires the address editor's properties to be a RepositoryItemButtonEdit.
            var edit = (RepositoryItemButtonEdit)forderungslisteControl.EditorWrapperAdressat.Edit.Properties;
            EditorButton clearAdressatButton = new EditorButton(ButtonPredefines.Plus);
            clearAdressatButton.ToolTip = "Deaktivieren der Adressfilterung";
            edit.Buttons.Add(clearAdressatButton);
            // The initializer gets the edit and the Plus kind, so it works on the button added
            // above by that predefined kind and not by instance.
            new RepositoryItemDeleteButtonInitializer(edit, ButtonPredefines.Plus, null);
        }

        /// <summary>
        /// Each control is stored under its own fixed id. The result for the view bar is kept
        /// because getKategorieName and the predefined bar settings depend on it.
        /// </summary>
        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            barSettingsInitializer = settingItemProvider.Add(forderungslisteControl.BarAnsichten, forderungslisteControl.GridControl, "5BED895E-B136-47EE-9B71-7322D67BC3AF");
            settingItemProvider.Add(forderungslisteControl.Ungemahnt, "574311AC-61A6-4A9B-A0AB-6021DA3B8D26");
            settingItemProvider.Add(forderungslisteControl.Mahnstufe1, "42153191-94B0-4BE3-B54B-75E014F81970");
            settingItemProvider.Add(forderungslisteControl.Mahnstufe2, "0CD812C6-DECE-44D9-B030-4378CBDF32B4");
            settingItemProvider.Add(forderungslisteControl.Mahnstufe3, "2556808E-ED81-488D-BF0B-46C727169D98");
            settingItemProvider.Add(forderungslisteControl.Mahnstufe4, "6330D867-3D1D-479C-A073-4DD3C8BC1442");
            settingItemProvider.Add(forderungslisteControl.AuchUnteradressen, "C4575FF7-D74A-4D6D-8FFD-AEF3B2E625AA");
            settingItemProvider.Add(forderungslisteControl.LayoutControl, "86A7AEBA-E472-48B4-9D0E-F1373E2EDD87");
            _ = new PredefinedBarsettingsInitializer(barSettingsInitializer, "Forderungsliste.xml");
            // Loading is gated: ReadyForLoad becomes true only after the settings controller
            // reports that stored settings were restored, so the first load uses the restored
            // filters.
            SettingsControlManager.SettingsController.Restored += (_, __) =>
            {
                ViewModel.ReadyForLoad = true;
            };
        }

        /// <summary>
        /// The base binding runs first. RegisterContextMenu comes last and needs the control to
        /// already sit on a FormDetail.
        /// </summary>
        protected override void InitDataBinding(System.ComponentModel.INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);
            InitControlDataBinding(notify);
            InitCommands();
            InitReportGenerator();
            RegisterContextMenu();
        }

        private void InitControlDataBinding(INotifyPropertyChanged notify)
        {
            // The first argument "EditValue" applies to the binder itself. Each BindTo then links
            // a control's EditValue to the named view model property, so the filter values live in
            // the view model.
            ControlDataBinder pvmDataBinder = new ControlDataBinder(notify, "EditValue");
            pvmDataBinder.BindTo(forderungslisteControl.EditorWrapperAdressat.Edit, nameof(ViewModel.AdresseId), "EditValue");
            pvmDataBinder.BindTo(forderungslisteControl.GBDateTimePickerDatum, nameof(ViewModel.Datum), "EditValue");
            pvmDataBinder.BindTo(forderungslisteControl.AuchUnteradressen, nameof(ViewModel.AuchUnteradressen), "EditValue");
            pvmDataBinder.BindTo(forderungslisteControl.Ungemahnt, nameof(ViewModel.Ungemahnt), "EditValue");
            pvmDataBinder.BindTo(forderungslisteControl.Mahnstufe1, nameof(ViewModel.Mahnstufe1), "EditValue");
            pvmDataBinder.BindTo(forderungslisteControl.Mahnstufe2, nameof(ViewModel.Mahnstufe2), "EditValue");
            pvmDataBinder.BindTo(forderungslisteControl.Mahnstufe3, nameof(ViewModel.Mahnstufe3), "EditValue");
            pvmDataBinder.BindTo(forderungslisteControl.Mahnstufe4, nameof(ViewModel.Mahnstufe4), "EditValue");
        }

        private void InitCommands()
        {
            // The apply-filter button runs LoadCommand, which reloads the list from the bound
            // filter values.
            forderungslisteControl.SimpleButtonApplyFilter.AddCommand(ViewModel.LoadCommand);
        }

        /// <summary>
        /// The double cast requires the controller's report generator to be a ReportGenerator. The
        /// report object is created the first time the generator raises InitializeReportWriter.
        /// </summary>
        private void InitReportGenerator()
        {
            ((ReportGenerator)(object)ViewModel.Controller.ReportGenerator.Value).InitializeReportWriter += (_, e) =>
            {
                forderungslisteReport.Value.InitReport(e.Value);
            };
        }

        private void RegisterContextMenu()
        {
            GridView view = forderungslisteControl.GridView;
            FormDetail parentForm = (FormDetail)FindForm();
            // The selected-rows parameter reads selection from the grid view and rows from the
            // view model's current data source. It goes onto the menu and is also passed to the
            // Vorgänge entries.
            var ab = new AddSelectedRowsParameter(
                o => new GridViewSelectableRows(view),
                () => ViewModel.DataSource,
                view);
            // The address and order entries receive OnAktualisieren so they can request a refresh
            // after their actions.
            var contextMenu = GridContextMenuExtensions.CreateOrGetContextMenu(forderungslisteControl.GridControl);
            ab.To(contextMenu);
            contextMenu
                .AddRowHeaderMonitor()
                .AddStandard(forderungslisteControl.GridControl, forderungslisteControl.AutoGridColumnInitializer.AutoGridColumnManager)
                .AddVorgänge(view, GEObüroMain.gbform, ab, vorgangsManager, GBVorgangsliste.EditXRechnung, teilenService)
                .AddDokumente(view, () => ViewModel.DataSource)
                .AddAdresse(view, parentForm, () => ViewModel.DataSource, OnAktualisieren)
                .AddAufträge(view, parentForm, () => ViewModel.DataSource, OnAktualisieren);
        }

        /// <summary>
        /// Marks Datum and Frist as date fields. The cast requires the column manager's Manager to
        /// be a DefaultGridColumnManager.
        /// </summary>
        private void InitDateColumns()
        {
            ((DefaultGridColumnManager)(object)forderungslisteControl
                .AutoGridColumnInitializer
                .AutoGridColumnManager.Manager)
                .DateFields.AddRange(new[] { nameof(ForderungslisteItem.Datum), nameof(ForderungslisteItem.Frist) });
        }

        /// <summary>
        /// The wait dialog is hidden in the finally block even if writing throws. Because
        /// WriteForderungslisteReport returns true whenever it finishes, this method returns true
        /// or lets the exception propagate.
        /// </summary>
        public override bool WriteReport(ReportWriter rp)
        {
            bool written = false;
            WaitController.Show("Forderungsliste Druckansicht", "Die Druckansicht der Forderungsliste wird geladen ...");
            try
            {
                written = WriteForderungslisteReport(rp);
            }
            finally
            {
                WaitController.Hide();
            }
            return written;
        }

        /// <summary>
        /// Accessing Value creates the report on first use if InitializeReportWriter has not
        /// already done so.
        /// </summary>
        private bool WriteForderungslisteReport(ReportWriter rp)
        {
            forderungslisteReport.Value.WriteReport(rp);
            return true;
        }

        /// <summary>
        /// Puts the base element name and the date picker's displayed text into the pattern that ML
        /// returns for key 1737, given with "{0} zum {1}" as its default text.
        /// </summary>
        public override string getElementName()
        {
            var elementName = base.getElementName();
            string datum = forderungslisteControl.GBDateTimePickerDatum.Text;
            return string.Format(ML.ml.ml_string(1737, "{0} zum {1}"), elementName, datum);
        }

        /// <summary>
        /// Works only after SettingsControlManager_QueryItems has run, because
        /// barSettingsInitializer is assigned only there. The name returned is the currently
        /// selected bar view.
        /// </summary>
        public override string getKategorieName()
        {
            base.getKategorieName();
            return barSettingsInitializer.Controller.SelectedItemName;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the Autofac container and the designer components.
            // Setting context to null lets a later AttachEditorWrapper call build a new container.
            if (disposing)
            {
                if (context is not null)
                {
                    context.Dispose();
                    context = null;
                }
                if (components is not null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Comonents Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
        #endregion
    }

    /// <summary>
    /// Implements IExecutor so that cells of the user grid route navigation through this view, with
    /// a few table and field names handled locally.
    /// </summary>
    public class GBBenutzer : GridControlView<BenutzerViewModel>, IExecutor
    {
        /// <summary>
        /// Shown in the Gesperrt column when a row's value is null.
        /// </summary>
        private const string nullTextForBenutzerstatus = "Aktivierbar";

        private readonly BenutzerControl control;

        /// <summary>
        /// The grid control is passed to the base class explicitly. The policy is set on the main
        /// view before column configuration is hooked, and filter captions for null in Gesperrt are
        /// handled by GridViewFilterShowNullTextCaption.
        /// </summary>
        public GBBenutzer(BenutzerViewModel viewModel, BenutzerControl control, IPolicy policy) : base(viewModel, control, control.GridControl)
        {
            this.control = control;
            SettingsControlManager.QueryItems += provider =>
            {
                AddSettingItems(provider);
            };
            control.AutoGridColumnInitializer.AutoGridColumnManager.SetPolicy(control.GridViewMain, policy);
            control.AutoGridColumnInitializer.AutoGridColumnManager.CustomConfigureColumn += AutoGridColumnManager_CustomConfigureColumn_AddEditForLizenzColumn;
            new GridViewFilterShowNullTextCaption(control.GridViewMain, "Gesperrt");
        }

        /// <summary>
        /// Leaves every column except "Gesperrt" to the default configuration.
        /// </summary>
        private void AutoGridColumnManager_CustomConfigureColumn_AddEditForLizenzColumn(GridColumn obj)
        {
            if (obj.FieldName != "Gesperrt")
            {
                return;
            }
            ConfigureGesperrtColumn(obj);
        }

        private void ConfigureGesperrtColumn(GridColumn obj)
        {
            // Turns the bool into a lookup: false shows "Aktiv", true shows "Gesperrt" and null
            // shows "Aktivierbar". Filtering on the display text lets users filter by these words
            // rather than by true or false.
            var list = new List<KeyValuePair<bool, string>>
            {
                new(false, "Aktiv"),
                new(true, "Gesperrt")
            };
            obj
                .CustomSetLookupEditRepository(nameof(KeyValuePair<bool, string>.Key), nameof(KeyValuePair<bool, string>.Value), list)
                .NullText = nullTextForBenutzerstatus;
            obj.FilterMode = ColumnFilterMode.DisplayText;
        }

        /// <summary>
        /// Saves and restores the grid's settings under this view's fixed id.
        /// </summary>
        protected void AddSettingItems(ISettingItemProvider provider)
        {
            provider.Add(control.GridControl, "2B1A3356-B5C9-4281-B601-0326F761ACB3");
        }

        /// <summary>
        /// Apart from the base binding, the context menu, executor registration and the sync button
        /// are set up only here.
        /// </summary>
        protected override void InitDataBinding(System.ComponentModel.INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);
            RegisterContextMenu();
            InitExecutor();
            control.SimpleButtonAbgleich.AddCommand(ViewModel.AbgleichActiveDirectoryCommand);
            // Grid updates are held off while the directory sync command runs and resumed when it
            // has executed. The two handlers must stay paired, or the grid stays frozen.
            ViewModel.AbgleichActiveDirectoryCommand.Executing += (_, __) =>
            {
                GridControl.BeginUpdate();
            };
            ViewModel.AbgleichActiveDirectoryCommand.Executed += (_, __) =>
            {
                GridControl.EndUpdate();
            };
        }

        private void RegisterContextMenu()
        {
            // The parentForm variable is not used below, but the cast still requires the host form
            // to be a FormDetail.
            FormDetail parentForm = (FormDetail)FindForm();

            var gridViewMain = control.GridViewMain;
            var abcp = GridContextMenuExtensions.CreateOrGetContextMenu(GridControl);
            // The password reset entry gets the current rows from GetRows and passes the selected
            // objects to ResetPasswords.
            abcp.AddRowHeaderMonitor()
                .AddResetPasswords(gridViewMain, GetRows, ResetPasswords);
        }

        private void InitExecutor()
        {
            // The column manager's container returns this view for IExecutor. ExternallyOwned
            // keeps Autofac from disposing the view, and SingleInstance returns this same object
            // each time.
            control.AutoGridColumnInitializer.AutoGridColumnManager.ContainerBuilder.Register<IExecutor>(c => this).ExternallyOwned().SingleInstance();
        }

        /// <summary>
        /// Ignores "GBTapiAddress" and forwards every other table name and id to the main form.
        /// </summary>
        public void Execute(string tableName, object id)
        {
            switch (tableName)
            {
                case "GBTapiAddress":
                    break;
                default:
                    GEObüroMain.gbform.Execute(tableName, id);
                    break;
            }
        }

        public bool ExecuteOnDoubleClick => GEObüroMain.gbform.ExecuteOnDoubleClick;

        /// <summary>
        /// Reports "TapiAdress" as not executable and defers every other field name to the main
        /// form.
        /// </summary>
        public bool CanExecute(string fieldName)
        {
            if (fieldName == "TapiAdress")
            {
                return false;
            }

            return GEObüroMain.gbform.CanExecute(fieldName);
        }

        private object GetRows() => ViewModel.DataSource;
        /// <summary>
        /// Passes the selected row objects straight to the view model's reset command.
        /// </summary>
        private void ResetPasswords(object[] selectedObjects) => ViewModel.ResetPasswordsCommand.Execute(selectedObjects);
    }
}
