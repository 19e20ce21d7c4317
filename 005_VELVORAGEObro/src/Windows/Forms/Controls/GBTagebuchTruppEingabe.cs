/*
 * Runs a trupp entry screen on a GridControlView base, using two DevExpress grids on the supplied
 * control: a Tagestamm grid and a Tagezeile grid. It also handles the date, time and trupp editors
 * around them. The constructor sets up the column managers with time fields, foreign-key mappings,
 * precision, widths, read-only policies and lookup filters. InitDataBinding then picks the hidden
 * Tagezeile columns from the view model's AllowUhrzeitErfassung flag, and it does so before the
 * base binding runs. After that, property-change notifications from the view model either push new
 * data sources into the grids or reload the Tagestamm data, and the focused row of each grid is
 * written back to the view model's selection. The grid layouts and two check boxes are registered
 * with the settings manager under fixed keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL.TruppEingeben;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.TruppEingeben;
using VELVORA.GEObüro.TruppEingeben.Forms;
using VELVORA.GEObüro.Tagebuch.Behaviors;
using VELVORA.GEObüro.Forms.Editors.Filter;
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Constructor order matters: every column-manager setting is added to collections on the
    /// control's managers, and the Tagezeile hidden columns are added later in InitDataBinding.
    /// </summary>
    public class GBTagebuchTruppEingabe : GridControlView<TruppEingebenViewModel>
    {
        private readonly TruppEingebenControl truppEingebenControl;
        private readonly IRepositoryItemAdapter repositoryItemAdapter;
        private readonly IExecutor executor;
        private readonly Func<IGEObüroEinstellungen> einstellungen;
        private readonly Func<IRechtekonfiguration> rechte;
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose when disposing is true.
        /// </summary>
        private IContainer components;
        
        public GBTagebuchTruppEingabe(
            TruppEingebenControl truppEingebenControl,
            TruppEingebenViewModel truppEingebenViewModel,
            IRepositoryItemAdapter repositoryItemAdapter,
            IExecutor executor,
            TruppEingebenReport report,
            Func<IGEObüroEinstellungen> einstellungen,
            Func<IRechtekonfiguration> rechte)
            : base(truppEingebenViewModel, truppEingebenControl, null)
        {
            this.rechte = rechte;
            this.einstellungen = einstellungen;
            this.repositoryItemAdapter = repositoryItemAdapter;
            this.executor = executor;
            this.truppEingebenControl = truppEingebenControl;
            // The report generator is set on the view model's controller before the designer setup
            // and editor configuration below.
            this.ViewModel.Controller.ReportGenerator = CreateReportGenerator();
            Report = report;
            InitializeComponent();
            // Hooks the trupp editor wrapper up to the injected adapter and executor before data
            // binding attaches it to SelectedTruppId.
            AttachEditorWrappers();
            InitTimeColumns();
            InitForeignKeyColumns();
            InitVonBisEdits();
            SetTimeFormatInAbfahrtRückkehrEdits();
            // Subscribes a handler only; the Bis limit is first applied when Von's value changes.
            SetMinDateForBisByVonEdit();
            InitReadOnlyCellPolicy();
            InitPrecisionFields();
            SetColumnWidthForStundenSpalten();
            InitRepositoryFilter();
            ShowUhrzeitInVonBis();
            DeactivateTagestammClipboard();
            // Answers settings queries with the four controls whose state is persisted.
            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }

        /// <summary>
        /// After the base setup, both grids get delete-by-key and always-visible header tooltips.
        /// The Tagezeile grid also shows default values in new rows and gets a footer hour sum.
        /// </summary>
        protected override void InitGridControl()
        {
            base.InitGridControl();
            new GridControlFeatureInitializer(truppEingebenControl.GridControlTagestamm)
                .DeleteRowsByKeyInitializer()
                .ShowAlwaysColumnHeaderTooltip(truppEingebenControl.ToolTipController);
            new GridControlFeatureInitializer(truppEingebenControl.GridControlTagezeile)
                .DeleteRowsByKeyInitializer()
                .ShowAlwaysColumnHeaderTooltip(truppEingebenControl.ToolTipController)
                .GridViewFeatureInitializer.ShowDefaultValuesInNewRows(truppEingebenControl.GridViewTagezeile,
                    autoGridColumnManager: truppEingebenControl.AutoGridColumnManagerTagezeile);

            // The initializer instance is not stored; only the effects of its constructor are
            // used.
            new GridViewFooterStundensummeInitializer(
                truppEingebenControl.AutoGridColumnManagerInitializerTagezeile, 
                truppEingebenControl.GridViewTagezeile,
                ViewModel
            );
        }

        /// <summary>
        /// Commits any cell edit still open in either grid to its bound item, so the base
        /// validation sees the typed values.
        /// </summary>
        public override bool CheckAll()
        {
            EndEditGrid(truppEingebenControl.GridControlTagestamm);
            EndEditGrid(truppEingebenControl.GridControlTagezeile);
            return base.CheckAll();
        }

        private void EndEditGrid(GridControl gridControl)
        {
            // Ends the current edit on the binding manager for the grid's data source, pushing
            // pending editor values into the underlying row object.
            gridControl.BindingContext[gridControl.DataSource].EndCurrentEdit();
        }

        private void DeactivateTagestammClipboard()
        {
            // Pasting is turned off only for the Tagestamm grid; the Tagezeile grid keeps its
            // clipboard behaviour.
            truppEingebenControl.GridViewTagestamm.OptionsClipboard.PasteMode = DevExpress.Export.PasteMode.None;
        }

        private void SetMinDateForBisByVonEdit()
        {
            // Each change of Von copies its value into Bis's MinDate, so no Bis date earlier than
            // Von can be picked.
            truppEingebenControl.DateEditVon.EditValueChanged += (_, __) => { truppEingebenControl.DateEditBis.Properties.MinDate = truppEingebenControl.DateEditVon.EditValue; };
        }


        /// <summary>
        /// The float-time precision comes from the settings delegate, which is evaluated at this
        /// call.
        /// </summary>
        private void InitPrecisionFields()
        {
            var nachkommastellenForFloatTime = GetNachkommaStellenForFloatTime();
            SetNachkommastellen(nachkommastellenForFloatTime);
        }

        private void SetNachkommastellen(int? nachkommastellen)
        {
            // Without a configured value no precision entries are added, and the columns keep the
            // manager's default formatting.
            if(!nachkommastellen.HasValue)
            {
                return;
            }
            // Keys are the upper-cased member names, for example "STUNDENABZURECHNEN" and
            // "STUNDENGELEISTET", both mapped to the same digit count.
            var dictPrecisionFields = ((DefaultGridColumnManager)truppEingebenControl.AutoGridColumnManagerTagezeile.Manager).PrecisionFields;
            dictPrecisionFields.Add(nameof(ITagezeileNodeItem.StundenAbzurechnen).ToUpper(), nachkommastellen);
            dictPrecisionFields.Add(nameof(ITagezeileNodeItem.StundenGeleistet).ToUpper(), nachkommastellen);
        }

        private int? GetNachkommaStellenForFloatTime()
        {
            return einstellungen().GetNachkommastellenForFloatTime();
        }

        private void InitRepositoryFilter()
        {
            // The Auftrag lookup in Tagezeile is narrowed to Tagebuch entries and excludes
            // archived ones.
            var filter = (AuftragFilter)truppEingebenControl.AutoGridColumnManagerTagezeile.RepositoryItemAdapter.GetConfigurator("GBAuftrag")
                .FindFilter;
            filter.IsTagebuch = true;
            filter.ShowArchivierte = false;

            var repositoryItemConfiguratorTätigkeitsart =
                truppEingebenControl.AutoGridColumnManagerTagezeile.RepositoryItemAdapter.GetConfigurator("GBTätigkeitsart");
            // The behaviours get delegates rather than lists, so they read the view model's
            // current hidden lists and protection rights each time they filter.
            new FilterTätigkeitsartBehavior(
                truppEingebenControl.GridViewTagezeile,
                repositoryItemConfiguratorTätigkeitsart,
                () => ViewModel.HiddenTätigkeitsarten, () => rechte().Geschützte_Tätigkeiten, true);

            // The Mitarbeiter configurator comes from the Tagestamm adapter, while the
            // Mitarbeitergruppe configurator comes from the Tagezeile adapter and drives the
            // Tagezeile "abrechnen als" filter.
            var repositoryItemConfiguratorMitarbeiter =
                truppEingebenControl.AutoGridColumnManagerTagestamm.RepositoryItemAdapter.GetConfigurator(
                    "GBMitarbeiter#Aktiv");
            var repositoryItemConfiguratorMitarbeitergruppe = 
                truppEingebenControl.AutoGridColumnManagerTagezeile.RepositoryItemAdapter.GetConfigurator(
                    "GBMitarbeitergruppe");
            new ShowOnlyNotUsedMitarbeiterBehavior(
                truppEingebenControl.GridViewTagestamm,
                repositoryItemConfiguratorMitarbeiter,
                () => ViewModel.HiddenMitarbeiterIds);
            new FilterAbrechnenAlsBehavior(
                truppEingebenControl.GridViewTagezeile,
                repositoryItemConfiguratorMitarbeitergruppe,
                () => ViewModel.HiddenMitarbeitergruppen);

        }

        private void AttachEditorWrappers()
        {
            truppEingebenControl.EditorWrapperControlTrupp.Attach(repositoryItemAdapter, executor);
        }

        /// <summary>
        /// The same view-model list of time column names is appended to both grids' managers.
        /// </summary>
        private void InitTimeColumns()
        {
            SetTimeFields(truppEingebenControl.AutoGridColumnManagerTagestamm);
            SetTimeFields(truppEingebenControl.AutoGridColumnManagerTagezeile);
        }

        private void SetTimeFields(AutoGridColumnManager autoGridColumnManager)
        {
            ((DefaultGridColumnManager)autoGridColumnManager.Manager).TimeFields.AddRange(ViewModel.TimeColumnNames);
        }

        private void InitForeignKeyColumns()
        {
            // Maps each key column to the lookup key used to show its related record instead of
            // the raw id.
            truppEingebenControl.AutoGridColumnManagerTagestamm.ForeignKeyColumnNames.Add("MitarbeiterId", "#Mitarbeiter#Aktiv");
            truppEingebenControl.AutoGridColumnManagerTagestamm.ForeignKeyColumnNames.Add("AbrechnenAlsMitarbeitergruppeId", "#Mitarbeitergruppe");

            truppEingebenControl.AutoGridColumnManagerTagezeile.ForeignKeyColumnNames.Add("AuftragId", "#Auftrag");
            truppEingebenControl.AutoGridColumnManagerTagezeile.ForeignKeyColumnNames.Add("TätigkeitsartId", "#Tätigkeitsart");
        }

        /// <summary>
        /// Returns 0 when the Tagezeile grid has no data source.
        /// </summary>
        private int GridControlDataSourceHashCode()
        {
            return truppEingebenControl.GridControlTagezeile.DataSource?.GetHashCode() ?? 0;
        }

        private void SetTimeFormatInAbfahrtRückkehrEdits()
        {
            var repositoryItemTextEditTimeInitializer = new RepositoryItemTextEditTimeInitializer();
            // Gives the Abfahrt and Rückkehr text boxes the time input format; the second argument
            // is passed as null.
            repositoryItemTextEditTimeInitializer.Init(truppEingebenControl.TextEditAbfahrt.Properties, null);
            repositoryItemTextEditTimeInitializer.Init(truppEingebenControl.TextEditRückkehr.Properties, null);
        }

        private void ShowUhrzeitInVonBis()
        {
            // Only when the view model enables ShowUhrzeit are Start and Bis treated as time
            // fields, so they show the clock time and not just the date.
            if(!ViewModel.ShowUhrzeit)
            {
                return;
            }
            string[] timeFields = { nameof(ITagezeileNodeItem.Start), nameof(ITagezeileNodeItem.Bis) };
            DateTimeSpaltenSollenUhrzeitAnzeigen(timeFields);
        }

        private void DateTimeSpaltenSollenUhrzeitAnzeigen(string[] timeFields)
        {
            ((DefaultGridColumnManager)truppEingebenControl.AutoGridColumnManagerTagezeile.Manager).TimeFields.AddRange(timeFields);
        }

        private void InitVonBisEdits()
        {
            // Von may not be cleared to null, while Bis may; both show an abbreviated weekday
            // followed by the date.
            truppEingebenControl.DateEditVon.NoNullValue = true;
            truppEingebenControl.DateEditVon.Properties.SetMaskForAbbreviatedWeekdayCommaDate();
            truppEingebenControl.DateEditBis.Properties.SetMaskForAbbreviatedWeekdayCommaDate();
        }

        protected override void BeginUpdate()
        {
            base.BeginUpdate();
            // Suspends repainting of both grids after the base suspension; EndUpdate resumes them
            // in the same grid order.
            BeginUpdate(truppEingebenControl.GridControlTagezeile);
            BeginUpdate(truppEingebenControl.GridControlTagestamm);
        }

        protected override void EndUpdate()
        {
            base.EndUpdate();
            EndUpdate(truppEingebenControl.GridControlTagezeile);
            EndUpdate(truppEingebenControl.GridControlTagestamm);
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            // Must run before the base binding so the extra hidden columns are already in
            // ColumnNamesToRemove when the grid columns are built.
            DefineHiddenFields();
            base.InitDataBinding(notify);
            // Binds each control's EditValue to the named view-model property.
            var dataBinder = new ControlDataBinder(notify, "EditValue");
            dataBinder.BindTo(truppEingebenControl.DateEditVon, nameof(TruppEingebenViewModel.Datum));
            dataBinder.BindTo(truppEingebenControl.DateEditBis, nameof(TruppEingebenViewModel.DatumBis));
            dataBinder.BindTo(truppEingebenControl.TextEditAbfahrt, nameof(TruppEingebenViewModel.Abfahrt));
            dataBinder.BindTo(truppEingebenControl.TextEditRückkehr, nameof(TruppEingebenViewModel.Rückkehr));
            dataBinder.BindTo(truppEingebenControl.EditorWrapperControlTrupp, nameof(TruppEingebenViewModel.SelectedTruppId));
            dataBinder.BindTo(truppEingebenControl.TextEditAuftragInfo, nameof(TruppEingebenViewModel.AuftragInfo));
            dataBinder.BindTo(truppEingebenControl.GBCheckBoxFeiertageÜberspringen, nameof(TruppEingebenViewModel.FeiertageÜberspringen));
            dataBinder.BindTo(truppEingebenControl.GBCheckBoxTageOhneSollstundenÜberspringen, nameof(TruppEingebenViewModel.TageOhneSollstundenÜberspringen));

            truppEingebenControl.ButtonAddTrupp.AddCommand(ViewModel.AddTruppCommand);
            // The Nebenkosten command parameter is the focused Tagezeile row, or null if no row is
            // focused or the row is of another type.
            truppEingebenControl.ButtonNebenkosten.AddCommand(ViewModel.NebenkostenCommand, o => GetSelectedTagezeileNodeItem());
            truppEingebenControl.ButtonEingabeWiederholen.AddCommand(ViewModel.WiederholenCommand);
            
            // Every view-model property change is routed through ExecuteBindingFor, which ignores
            // names it does not handle.
            notify.PropertyChanged += (_, e) => { ExecuteBindingFor(e.PropertyName); };
            // After each load, the Tagezeile columns are re-adjusted to the new data.
            ViewModel.LoadCommand.Executed += (_, __) => truppEingebenControl.AutoGridColumnManagerTagezeile.AdjustColumns();
         
            BindToSelectedTagezeile();
            BindToSelectedTagestamm();
        }

        private void BindToSelectedTagestamm()
        {
            // The `as` cast sets SelectedTagestamm to null when the focused row is not a Tagestamm
            // item, for example when no row is focused.
            truppEingebenControl.GridViewTagestamm.FocusedRowObjectChanged += (_, e) =>
            {
                ViewModel.SelectedTagestamm = e.Row as ITruppEingebenTagestammNodeItem;
            };
        }

        private void BindToSelectedTagezeile()
        {
            // Same pattern for Tagezeile: a non-matching or missing row clears SelectedTagezeile.
            truppEingebenControl.GridViewTagezeile.FocusedRowObjectChanged += (_, e) =>
            {
                ViewModel.SelectedTagezeile = e.Row as ITagezeileNodeItem;
            };
        }

        private ITagezeileNodeItem GetSelectedTagezeileNodeItem()
        {
            return truppEingebenControl.GridViewTagezeile.GetFocusedRow() as ITagezeileNodeItem;
        }

        private void DefineHiddenFields()
        {
            // Exactly one column set is hidden. With time entry allowed, Nachtarbeit is removed;
            // without it, Start, Pause and Bis are removed.
            if(ViewModel.AllowUhrzeitErfassung)
            {
                ShowTagezeileMitUhrzeit();
            }
            else
            {
                ShowTagezeileMitNachtarbeit();
            }
        }

        private void ShowTagezeileMitNachtarbeit()
        {
            string[] columnNamesToRemove = 
            {
                nameof(ITagezeileNodeItem.Start),
                nameof(ITagezeileNodeItem.Pause),
                nameof(ITagezeileNodeItem.Bis)
            };
            AddtoColumnNamesToRemove(columnNamesToRemove);
        }

        private void ShowTagezeileMitUhrzeit()
        {
            string[] columnNamesToRemove =
            {
                nameof(ITagezeileNodeItem.Nachtarbeit)
            };
            AddtoColumnNamesToRemove(columnNamesToRemove);
        }

        private void AddtoColumnNamesToRemove(string[] columnNamesToRemove)
        {
            // Appends to the existing removal list instead of replacing it, so names set elsewhere
            // remain removed.
            truppEingebenControl.AutoGridColumnManagerInitializerTagezeile.ColumnNamesToRemove = truppEingebenControl.AutoGridColumnManagerInitializerTagezeile.ColumnNamesToRemove
                .Concatenate(columnNamesToRemove);
        }

        private void InitReadOnlyCellPolicy()
        {
            // Read-only rules come from policy objects; the Tagezeile policy gets the view model,
            // and the Tagestamm policy does not.
            truppEingebenControl.AutoGridColumnManagerTagezeile.SetPolicy(
                truppEingebenControl.GridViewTagezeile,
                new TruppEingebenTagezeilePolicy(ViewModel));
            truppEingebenControl.AutoGridColumnManagerTagestamm.SetPolicy(
                truppEingebenControl.GridViewTagestamm,
                new TruppEingebenTagestammPolicy());
        }

        private void ExecuteBindingFor(string propertyName)
        {
            switch(propertyName)
            {
                // A new trupp reloads the Tagestamm grid through its initializer, while the two
                // data-source properties are assigned to their grids directly.
                case nameof(ViewModel.SelectedTruppId):
                    truppEingebenControl.AutoGridColumnManagerInitializerTagestamm.LoadData();
                    break;
                case nameof(ViewModel.DataSourceTagezeile):
                    truppEingebenControl.GridControlTagezeile.DataSource = ViewModel.DataSourceTagezeile;
                    break;
                case nameof(ViewModel.DataSourceTagestamm):
                    truppEingebenControl.GridControlTagestamm.DataSource = ViewModel.DataSourceTagestamm;
                    break;
            }
        }

        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            // Each fixed key identifies one control's stored settings entry, so the four keys must
            // stay distinct.
            settingItemProvider.Add(truppEingebenControl.GridControlTagestamm, "3B945C4F-A4CF-4338-ADB1-0124D7F17C41");
            settingItemProvider.Add(truppEingebenControl.GridControlTagezeile, "81BB1DAF-17FA-436E-A363-CCFE2AAAD7A3");
            settingItemProvider.Add(truppEingebenControl.GBCheckBoxFeiertageÜberspringen, "CA99F576-0609-4076-85D4-36FA05D0505C");
            settingItemProvider.Add(truppEingebenControl.GBCheckBoxTageOhneSollstundenÜberspringen, "1F18C110-F444-4704-9C02-A5408AE3B9C0");
        }

        private void SetColumnWidthForStundenSpalten()
        {
            // Only the two hour columns are widened to 200; every other column passes through
            // unchanged.
            void Manager_CustomConfigureColumn(GridColumn gridColumn)
            {
                switch(gridColumn.FieldName)
                {
                    case nameof(ITagezeileNodeItem.StundenAbzurechnen):
                    case nameof(ITagezeileNodeItem.StundenGeleistet):
                        gridColumn.Width = 200;
                        break;
                }
            }

            // The handler runs whenever the Tagezeile manager configures a column, so the width is
            // applied again on each rebuild.
            truppEingebenControl.AutoGridColumnManagerInitializerTagezeile.AutoGridColumnManager.CustomConfigureColumn += Manager_CustomConfigureColumn;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
