/*
 * Edits one Dienstreise record, keyed by int, through DienstreiseBearbeitenViewModel: single-value
 * editors plus a grid of Teilnehmer rows. The constructor wires the binding hook and configures
 * columns, editor wrappers, time and kilometre formats, the participant grid and lookup filters.
 * Bindings, including Enabled bindings that switch private-vehicle fields on or off from view
 * model flags, are created later in the OnInitDataBinding handler. A change of the selected
 * company reloads the navigator. The Autofac container built for the editor wrappers is disposed
 * with the control.
 */
using System;
using System.ComponentModel;
using Autofac;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL.Dienstreisen;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dienstreisen;
using VELVORA.GEObüro.Dienstreisen;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Tagebuch.Behaviors;
using EventArgs = System.EventArgs;
using VELVORA.GEObüro.Dienstreisen.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBDienstreise : GBObjektView<DienstreiseBearbeitenViewModel, int>
    {
        /// <summary>
        /// Built on first AttachEditorWrapper call and owned by this view; disposed and reset to
        /// null when the control raises Disposed.
        /// </summary>
        private Autofac.IContainer context;

        private readonly DienstreiseBearbeitenControl dienstreiseControl;
        private readonly IFirmaSelection firmaSelection;

        public GBDienstreise(DienstreiseBearbeitenViewModel viewModel, DienstreiseBearbeitenControl control, DienstreiseBearbeitenReport report, IFirmaSelection firmaSelection)
            : base(viewModel, control)
        {
            this.firmaSelection = firmaSelection;
            dienstreiseControl = control;
            Report = report;
            AddEvents();
            InitDateColumns();
            AttachEditorWrapper();
            InitForeignKeyColumns();
            InitTimeEdits();
            InitKmEdits();
            InitTeilnehmerGrid();
            InitRepositoryFilter();
            // Created for its constructor's effect on the memo editor; the instance is not kept.
            new TextEditTextBausteinInitializer(dienstreiseControl.MemoEditBemerkung);

            NewCommandCanceledAfterLoadingNewId = false;
            AutoUpdateNavigator = true;

            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;

            // Subscribed here and removed again in Dispose(bool), so the selection object does not
            // keep calling into a disposed view.
            WennBenutzerDieFirmaWechseltDannSollSichDerNavigatorNeuladen(firmaSelection);

            dienstreiseControl.Disposed += (_, __) =>
            {
                // The null check and reset make a repeated Disposed event skip a second Dispose.
                if (context != null)
                {
                    context.Dispose();
                    context = null;
                }
            };
        }

        private void WennBenutzerDieFirmaWechseltDannSollSichDerNavigatorNeuladen(IFirmaSelection firmaSelection)
        {
            firmaSelection.FirmaIdChanged += FirmaIdChanged_ReloadNavigator;
        }

        private void FirmaIdChanged_ReloadNavigator(object sender, FirmaEventArgs e)
        {
            FormDetail.ReloadNavigator();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Unsubscribes only on explicit disposal, after the base has disposed.
            if (disposing)
            {
                firmaSelection.FirmaIdChanged -= FirmaIdChanged_ReloadNavigator;
            }
        }

        private void InitTeilnehmerGrid()
        {
            var featureInitializer = new GridControlFeatureInitializer(dienstreiseControl.GridControl);
            // Deleting rows by key and showing default values in new rows are both set up on the
            // participant grid through one chained initializer.
            featureInitializer.DeleteRowsByKeyInitializer()
                .GridViewFeatureInitializer.ShowDefaultValuesInNewRows(dienstreiseControl.GridView, null, null, dienstreiseControl.AutoGridColumnManagerTeilnehmer);
            // Every row added or removed triggers a full reload of the "GBMitarbeiter" lookup data
            // in the participant column manager.
            dienstreiseControl.GridView.RowCountChanged += (_, __) =>
            {
                dienstreiseControl.AutoGridColumnManagerTeilnehmer.LoadAllData("GBMitarbeiter");
            };
        }

        private void InitDateColumns()
        {
            // Marks the participant columns Beginn and Ende as time fields. The cast assumes the
            // default manager type.
            var defaultGridColumnManager = (DefaultGridColumnManager)dienstreiseControl.AutoGridColumnManagerTeilnehmer.Manager;
            defaultGridColumnManager.TimeFields.Add("Beginn");
            defaultGridColumnManager.TimeFields.Add("Ende");
        }

        private void SettingsControlManager_QueryItems(VELVORA.Core.Contracts.Settings.ISettingItemProvider settingItemProvider)
        {
            // Registers the views bar and participant grid under a fixed key string when settings
            // are queried.
            settingItemProvider.Add(dienstreiseControl.BarAnsichten, dienstreiseControl.GridControl, "C9994033-CD4C-405C-8469-B397338512FB");
        }

        private void BindToSelectedTagestamm()
        {
            // Rows that are not IDienstreiseTeilnehmerItem give null through "as", clearing
            // SelectedTeilnehmer.
            dienstreiseControl.GridView.FocusedRowObjectChanged += (_, e) => { ViewModel.SelectedTeilnehmer = e.Row as IDienstreiseTeilnehmerItem; };
        }

        private void InitForeignKeyColumns()
        {
            // Maps each foreign key column to a "#" lookup name. BeginnOrtId and EndeOrtId share
            // "#BeginnEndeOrt", so both use the same list of places.
            dienstreiseControl.AutoGridColumnManagerTeilnehmer.ForeignKeyColumnNames.Add("MitarbeiterId", "#Mitarbeiter");
            dienstreiseControl.AutoGridColumnManagerTeilnehmer.ForeignKeyColumnNames.Add("BeginnOrtId", "#BeginnEndeOrt");
            dienstreiseControl.AutoGridColumnManagerTeilnehmer.ForeignKeyColumnNames.Add("EndeOrtId", "#BeginnEndeOrt");
            dienstreiseControl.AutoGridColumnManagerTeilnehmer.ForeignKeyColumnNames.Add("AuslagenartId", "#Auslagenart");
            dienstreiseControl.AutoGridColumnManagerTeilnehmer.CustomConfigureColumn += AutoGridColumnManagerTeilnehmer_CustomConfigureColumn;
        }

        private void AutoGridColumnManagerTeilnehmer_CustomConfigureColumn(GridColumn column)
        {
            // Participant kilometre columns get the same two-argument km format as the single
            // editors in InitKmEdits, and Auslagen gets a currency format. A non-text editor
            // yields null through "as"; other columns are left as configured.
            switch (column.FieldName)
            {
                case "KmPrivat":
                case "KmUnbefestigteStraßen":
                    new TextEditLängeKmFormatInitializer(column.ColumnEdit as RepositoryItemTextEdit, 2);
                    break;
                case "Auslagen":
                    new TextEditCurrencyFormatInitializer(column.ColumnEdit as RepositoryItemTextEdit);
                    break;
            }
        }

        private void AttachEditorWrapper()
        {
            // The container is built only once; later calls reuse it.
            if (context == null)
            {
                var builder = GEObüro.Editors.IoC.CreateBuilder();
                context = builder.Build();
            }
            // One adapter and one executor are shared by all seven wrappers. LoadData runs once,
            // after every wrapper is attached.
            var editorWrapper = context.Resolve<GEObüroRepositoryItemAdapter>();
            var executor = context.Resolve<VELVORA.Core.Contracts.IExecutor>();
            dienstreiseControl.EditorWrapperControlAuftrag.Attach(editorWrapper, executor);
            dienstreiseControl.EditorWrapperControlFahrzeug.Attach(editorWrapper, executor);
            dienstreiseControl.EditorWrapperControlGemarkung.Attach(editorWrapper, executor);
            dienstreiseControl.EditorWrapperControlInstrument.Attach(editorWrapper, executor);
            dienstreiseControl.EditorWrapperControlReiseart.Attach(editorWrapper, executor);
            dienstreiseControl.EditorWrapperControlFachamtskennnummer.Attach(editorWrapper, executor);
            dienstreiseControl.EditorWrapperControlBegründung.Attach(editorWrapper, executor);
            editorWrapper.LoadData();
        }

        private void InitTimeEdits()
        {
            // One initializer, created with null, formats both time editors the same way.
            var repositoryTimeFormatInitializer = new RepositoryItemTextEditTimeInitializer(null);
            repositoryTimeFormatInitializer.Init(dienstreiseControl.TextEditBeginn.Properties);
            repositoryTimeFormatInitializer.Init(dienstreiseControl.TextEditEnde.Properties);
        }

        private void InitKmEdits()
        {
            new TextEditLängeKmFormatInitializer(dienstreiseControl.TextEditKmPrivat, 2);
            new TextEditLängeKmFormatInitializer(dienstreiseControl.TextEditKmUnbefestigteStraßen, 2);
        }

        private void InitRepositoryFilter()
        {
            // In the participant grid the Auftrag lookup is limited to Tagebuch entries and hides
            // archived ones. The cast assumes the configurator's filter is an AuftragFilter.
            var filter = (AuftragFilter)dienstreiseControl.AutoGridColumnManagerTeilnehmer.RepositoryItemAdapter.GetConfigurator("GBAuftrag").FindFilter;
            filter.IsTagebuch = true;
            filter.ShowArchivierte = false;
            var itemConfigurator = dienstreiseControl.AutoGridColumnManagerTeilnehmer.RepositoryItemAdapter.GetConfigurator("GBMitarbeiter");
            // A lambda is passed so HiddenMitarbeiterIds is read afresh each time the behavior
            // needs it.
            new ShowOnlyNotUsedMitarbeiterBehavior(dienstreiseControl.GridView, itemConfigurator, () => ViewModel.HiddenMitarbeiterIds);
        }

        protected override DienstreiseBearbeitenViewModel CreateViewModel()
        {
            // Returns the injected view model instead of creating one, so the base works on the
            // same instance the constructor received.
            return ViewModel;
        }

        private void AddEvents()
        {
            OnInitDataBinding += GBDienstreise_OnInitDataBinding;
        }

        private void GBDienstreise_OnInitDataBinding(INotifyPropertyChanged notify)
        {
            // EditValue is the default target; the three-argument calls bind other properties such
            // as Enabled or DataSource.
            var dataBinder = new ControlDataBinder(notify, "EditValue");
            dienstreiseControl.ImageComboBoxEditVersion.Properties.AddEnum(typeof(DienstreiseVersion));
            dataBinder.BindTo(dienstreiseControl.EditorWrapperControlGemarkung, "GemarkungId");
            dataBinder.BindTo(dienstreiseControl.EditorWrapperControlInstrument, "InstrumentId");
            dataBinder.BindTo(dienstreiseControl.EditorWrapperControlReiseart, "ReiseartId");
            dataBinder.BindTo(dienstreiseControl.EditorWrapperControlFahrzeug, "FahrzeugId");
            dataBinder.BindTo(dienstreiseControl.EditorWrapperControlAuftrag, "AuftragId");
            dataBinder.BindTo(dienstreiseControl.EditorWrapperControlFachamtskennnummer, "FachamtskennnummerId");
            dataBinder.BindTo(dienstreiseControl.GBDateTimePickerDatum, "Datum");
            dataBinder.BindTo(dienstreiseControl.TextEditBeginn, "Beginn");
            dataBinder.BindTo(dienstreiseControl.TextEditEnde, "Ende");
            dataBinder.BindTo(dienstreiseControl.ImageComboBoxEditVersion, "Version");
            dataBinder.BindTo(dienstreiseControl.TextEditKmPrivat, "KmPrivat");
            dataBinder.BindTo(dienstreiseControl.TextEditKmUnbefestigteStraßen, "KmUnbefestigteStraßen");
            dataBinder.BindTo(dienstreiseControl.GBCheckBoxGepäckVorhanden, "GepäckVorhanden");
            dataBinder.BindTo(dienstreiseControl.GBCheckBoxErheblichesDienstlichesInteresse, "ErheblichesDienstlichesInteresse");
            dataBinder.BindTo(dienstreiseControl.MemoEditBemerkung, "Bemerkung");
            dataBinder.BindTo(dienstreiseControl.EditorWrapperControlBegründung, "BegründungId");
            // These Enabled bindings let the view model turn fields on or off. Private kilometres
            // follow IsFahrzeugPrivat, luggage follows IsFahrzeugPrivatVor2022, unpaved-road
            // kilometres and official interest follow IsFahrzeugPrivatAb2022, and the Begründung
            // editor follows IsFahrzeugBegründungNotwendig.
            dataBinder.BindTo(dienstreiseControl.TextEditKmPrivat, "IsFahrzeugPrivat", "Enabled");
            dataBinder.BindTo(dienstreiseControl.GBCheckBoxGepäckVorhanden, "IsFahrzeugPrivatVor2022", "Enabled");
            dataBinder.BindTo(dienstreiseControl.TextEditKmUnbefestigteStraßen, "IsFahrzeugPrivatAb2022", "Enabled");
            dataBinder.BindTo(dienstreiseControl.GBCheckBoxErheblichesDienstlichesInteresse, "IsFahrzeugPrivatAb2022", "Enabled");
            dataBinder.BindTo(dienstreiseControl.EditorWrapperControlBegründung, "IsFahrzeugBegründungNotwendig", "Enabled");
            // The participant rows come from DataSourceTeilnehmer through the grid's DataSource
            // property.
            dataBinder.BindTo(dienstreiseControl.GridControl, "DataSourceTeilnehmer", "DataSource");
            new ButtonCommandInitializer(dienstreiseControl.SimpleButtonDuplizieren, ViewModel.DuplicateCommand);
            // Adds a focused-row handler each time this binding handler runs.
            BindToSelectedTagestamm();
        }

        protected override bool IsBindingInitialized()
        {
            // The "|| true" makes this report true whatever the base returns; the base call still
            // runs first.
            return base.IsBindingInitialized() || true;
        }
    }
}
