/*
 * Shows one employee's diary (Tagebuch) for a day or a date range: header fields for travel times,
 * per-diem and allowances sit above a grid of day lines, and a GBTagebuchViewModel drives all of
 * it. The constructor sets up the grid's column manager before anything is bound: removed columns,
 * precision and time fields, lookup filters, the read-only cell policy, and update suspension
 * around load, save and delete. InitDataBinding then binds the header editors to the view model
 * and to its TagestammWerte. It also routes each PropertyChanged of the view model through
 * ExecuteBindingFor, which pushes dates, the employee, the grid data source and read-only state
 * into the controls. OnHandleCreated takes the employee editor from the navigator and wires the
 * previous/next day buttons of the hosting FormDetail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEObüro.BL.Tagebuch.ViewModels;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Tagebuch.Behaviors;
using VELVORA.GEObüro.Tagebuch.View;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;
using VELVORA.GEObüro.BL.Tagebuch;
using VELVORA.GEObüro.XtraGrid;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraBars.Docking2010;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBTagebuch : GBTagebuchObjektView, IGridControlProvider, ITryToLoadAtOpen
    {
        /// <summary>
        /// Created by InitReadOnlyCellPolicy in the constructor. ExecuteBindingFor calls
        /// SetAllowAddRows on it whenever the data source or ReadOnly changes, so it must exist
        /// before any such notification arrives.
        /// </summary>
        private GridViewPolicyInitializer policyInitializer;
        /// <summary>
        /// Holds the eight header editors in tab order. ExecuteBindingFor asks it to recompute the
        /// first tab stop after read-only flags change.
        /// </summary>
        private TextEditDynamicTabStopInitializer tabStopInitializer;
        /// <summary>
        /// Stored as a factory rather than a value, so the settings are fetched at the moment
        /// InitPrecisionFields asks for them.
        /// </summary>
        private readonly Func<IGEObüroEinstellungen> einstellungen;
        private Autofac.IContainer context;
        private System.ComponentModel.IContainer components;
        private VELVORA.Core.Forms.GBDateTimePicker gbDateTimePickerDatum;
        private VELVORA.Core.Forms.GBDateTimePicker gbDateTimePickerDatumBis;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private VELVORA.GEObüro.Forms.Settings.ControlPathProvider controlPathProvider1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonWiederholen;
        private DevExpress.XtraEditors.SimpleButton simpleButtonNebenkosten;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraEditors.TextEdit textEditZulagen2;
        private DevExpress.XtraEditors.TextEdit textEditZulagen1;
        private DevExpress.XtraEditors.TextEdit textEditZulagen3;
        private DevExpress.XtraEditors.TextEdit textEditAuslagen;
        private DevExpress.XtraEditors.TextEdit textEditSteuerPflichtig;
        private DevExpress.XtraEditors.TextEdit textEditSteuerFrei;
        private DevExpress.XtraEditors.TextEdit textEditRückkehr;
        private DevExpress.XtraEditors.TextEdit textEditAbfahrt;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.TextEdit textEditAuftragInfo;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private VELVORA.Core.Forms.Editors.EditorWrapperControl editorWrapperControlMitarbeiter;

        /// <summary>
        /// Exposes the grid for IGridControlProvider; callers get the same instance that the footer
        /// sums and the settings item are attached to.
        /// </summary>
        public GridControl GridControl => gridControl1;

        /// <summary>
        /// This is the same manager the constructor configures (foreign keys, precision, policy),
        /// so changes made through this property affect that column setup.
        /// </summary>
        public AutoGridColumnManager AutoGridColumnManager => autoGridColumnInitializer1.AutoGridColumnManager;


        /// <summary>
        /// The steps run in a fixed order. Column removals, precision and time fields and the
        /// foreign-key map are added to the column manager before ActiveLoaderFilter is switched
        /// on. InitReadOnlyCellPolicy must run before any DataSource or ReadOnly notification
        /// reaches ExecuteBindingFor, which uses policyInitializer. einstellungen is stored before
        /// InitializeComponent because InitPrecisionFields reads it a few steps later.
        /// </summary>
        public GBTagebuch(GBTagebuchViewModel viewModel, Func<IGEObüroEinstellungen> einstellungen) : base(viewModel)
        {
            this.einstellungen = einstellungen;
            InitializeComponent();
            // Adds the grid to the settings dialog whenever the settings manager queries its
            // items; see AddSettingsItems.
            SettingsControlManager.QueryItems += AddSettingsItems;
            InitTimePicker();
            InitTagegeldAutomatik();
            InitTabStops();
            InitForeignKeyColumns();
            InitPrecisionFields();
            InitShowDataRowError();
            InitRefreshCommandsOnFocusedRowChange();
            InitRepositoryFilter();
            InitTimeFields();
            // The footer sum initializer is created but not kept in a field, so any effect it has
            // comes from what it attaches during construction.
            new GridViewFooterTagezeileSummenInitializer(autoGridColumnInitializer1, gridView1, ViewModel);
            // The same grid receives column header tooltips, row deletion by key, a row update
            // hooked to the load, save, new and validate commands, and default values in new rows
            // taken from the column manager.
            new GridControlFeatureInitializer(gridControl1).ShowAlwaysColumnHeaderTooltip(toolTipController1)
                .DeleteRowsByKeyInitializer()
                .UpdateRowOnCommandExecuting(ViewModel.LoadCommand, ViewModel.SaveCommand, ViewModel.NewCommand, ViewModel.ValidateCommand)
                .GridViewFeatureInitializer
                .ShowDefaultValuesInNewRows(gridView1, null, null, autoGridColumnInitializer1.AutoGridColumnManager);
            InitReadOnlyCellPolicy();
            // Grid painting is suspended while load, save and delete run, so bulk changes to the
            // bound list redraw only once at the end.
            DisableUpdateWhileExecute(ViewModel.LoadCommand, ViewModel.SaveCommand, ViewModel.DeleteCommand);
            ConfigureColumns();
            // Turned on only after all column removals and configuration handlers above are
            // registered.
            autoGridColumnInitializer1.ActiveLoaderFilter = true;
            InitTimeEdits();
            // The header button of the per-diem tax group recalculates the per-diem. Sender and
            // arguments are ignored, so any custom header button of that group triggers the
            // recalculation.
            layoutControlGroup3.CustomButtonClick += (_, __) => ViewModel.RecalcTagegeldCommand.Execute();
            shouldResetNavigatorAfterDelete = false;
            // SofortLaden takes the value of DenyMitarbeiterChanging at construction time. Later
            // changes of that flag only update the editor's ReadOnly in ExecuteBindingFor.
            SofortLaden = ViewModel.DenyMitarbeiterChanging;
        }

        /// <summary>
        /// The reported type is the employee, which matches GetCurrentId: it resolves to an
        /// employee id even when a diary entry was selected.
        /// </summary>
        public override string Typ => "Mitarbeiter";

        /// <summary>
        /// Resolves the id to navigate with. If the base yields null, the current
        /// ViewModel.MitarbeiterId is returned. A selection of ElementTyp "Tagebuch" with id 42 is
        /// treated as a diary id: SetBy(42) updates the view model, and its MitarbeiterId is
        /// returned instead of 42. Any other element type returns the base id unchanged.
        /// </summary>
        protected override int? GetCurrentId(SelectEventArgs selectEventArgs = null)
        {
            int? currentId = base.GetCurrentId(selectEventArgs);
            if(!currentId.HasValue)
            {
                return ViewModel.MitarbeiterId;
            }
            if(selectEventArgs?.ElementTyp == "Tagebuch")
            {
                ViewModel.SetBy(currentId.Value);
                return ViewModel.MitarbeiterId;
            }
            return currentId;
        }

        /// <summary>
        /// The delete confirmation asks about removing the complete day, not a single grid row.
        /// </summary>
        protected override string GetLöschenMessage()
        {
            return "Wirklich den kompletten Tag löschen?";
        }

        /// <summary>
        /// Shows the MDI form named "Tagebuch" and loads the given employee and date into it; null
        /// for either value is passed on to Load as is. If ShowMdiForm returns null, nothing
        /// happens. The cast requires that form's ObjektControl to be a GBTagebuch.
        /// </summary>
        public static void OpenTagebuch(int? mitarbeiterId, DateTime? datum)
        {
            FormDetail form = GEObüroMain.gbform.ShowMdiForm("Tagebuch");
            if (form != null)
            {
                ((GBTagebuch)form.ObjektControl).ViewModel.Load(mitarbeiterId, datum);
            }
        }

        /// <summary>
        /// Only the departure and return editors get the time behaviour, and one initializer
        /// instance serves both.
        /// </summary>
        private void InitTimeEdits()
        {
            RepositoryItemTextEditTimeInitializer timeInitializer = new RepositoryItemTextEditTimeInitializer();

            timeInitializer.Init(textEditAbfahrt.Properties);
            timeInitializer.Init(textEditRückkehr.Properties);
        }

        /// <summary>
        /// Each command brackets its run with BeginUpdate and EndUpdate on the grid. These calls
        /// nest, so every Executing must be followed by its Executed for painting to resume.
        /// </summary>
        private void DisableUpdateWhileExecute(params IDefaultCommand[] commands)
        {
            foreach(var command in commands)
            {
                command.Executing += (_, __) => gridControl1.BeginUpdate();
                command.Executed += (_, __) => gridControl1.EndUpdate();
            }
        }

        /// <summary>
        /// Save availability is re-evaluated when the focused column changes. Nebenkosten
        /// availability is re-evaluated when the focused row changes or a row is updated, because
        /// that command works on the focused day line.
        /// </summary>
        private void InitRefreshCommandsOnFocusedRowChange()
        {
            gridView1.FocusedColumnChanged += (_, __) => ViewModel.SaveCommand.RaiseCanExecuteChanged();
            gridView1.FocusedRowChanged += (_, __) => ViewModel.NebenkostenCommand.RaiseCanExecuteChanged();
            gridView1.RowUpdated += (_, __) => ViewModel.NebenkostenCommand.RaiseCanExecuteChanged();
        }

        private void InitShowDataRowError()
        {
            // After validation the grid data is refreshed, so that error markers set on rows
            // during validation become visible.
            ViewModel.ValidateCommand.Executed += (_, __) => gridView1.RefreshData();
        }

        /// <summary>
        /// The policy, built on the view model, decides per cell whether editing is allowed. The
        /// returned initializer is kept for later add-row updates.
        /// </summary>
        private void InitReadOnlyCellPolicy()
        {
            AutoGridColumnManager manager = autoGridColumnInitializer1.AutoGridColumnManager;
            var policy = new GBTagebuchzeilePolicy(ViewModel);
            policyInitializer = manager.SetPolicy(gridView1, policy);
        }

        private void InitTabStops()
        {
            // The order of the arguments is the tab order of the header editors.
            tabStopInitializer = new TextEditDynamicTabStopInitializer(
                textEditAbfahrt,
                textEditRückkehr,
                textEditSteuerFrei,
                textEditSteuerPflichtig,
                textEditZulagen1,
                textEditZulagen2, 
                textEditZulagen3,
                textEditAuslagen
                );
        }
        /// <summary>
        /// Only the start date refuses an empty value; the end date may stay empty. Both pickers
        /// show an abbreviated weekday before the date.
        /// </summary>
        private void InitTimePicker()
        {
            gbDateTimePickerDatum.NoNullValue = true;
            gbDateTimePickerDatum.Properties.SetMaskForAbbreviatedWeekdayCommaDate();
            gbDateTimePickerDatumBis.Properties.SetMaskForAbbreviatedWeekdayCommaDate();
        }

        /// <summary>
        /// Maps each id field of the day lines to the key string the column manager associates with
        /// that foreign key column.
        /// </summary>
        private void InitForeignKeyColumns()
        {
            var foreignKeyColumnNames = autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames;
            foreignKeyColumnNames.Add("TätigkeitsartId", "#Tätigkeitsart");
            foreignKeyColumnNames.Add("MitarbeiterGruppeAbrechnenAlsId", "#Mitarbeitergruppe#abrechnen_als");
            foreignKeyColumnNames.Add("AuftragId", "#Auftrag");
        }

        /// <summary>
        /// Reads the decimal-place setting once, at construction; a later settings change does not
        /// reach the grid through this path.
        /// </summary>
        private void InitPrecisionFields()
        {
            int? nachkommastellen = einstellungen().GetNachkommastellenForFloatTime();
            SetNachkommastellenInGridControl(nachkommastellen);
        }

        /// <summary>
        /// Setzt die Nachkommastellen im GridControl, wenn die Nachkommastellen als ungleich Null gegeben sind.
        /// </summary>
        /// <param name="nachkommastellen">Anzusetzende Nachkommastellen</param>
        private void SetNachkommastellenInGridControl(int? nachkommastellen)
        {
            // Only null skips this step, so a value of 0 is still registered. Keys are
            // upper-cased: with 2, the precision 2 is stored for "STUNDENABZURECHNEN" and
            // "STUNDENGELEISTET".
            if(!nachkommastellen.HasValue)
            {
                return;
            }
            // The cast requires the manager behind the AutoGridColumnManager to be a
            // DefaultGridColumnManager; any other type throws InvalidCastException.
            var precisionFields = ((DefaultGridColumnManager)autoGridColumnInitializer1.AutoGridColumnManager.Manager).PrecisionFields;
            precisionFields.Add("StundenAbzurechnen".ToUpper(), nachkommastellen);
            precisionFields.Add("StundenGeleistet".ToUpper(), nachkommastellen);
        }

        /// <summary>
        /// When the automatic per-diem is off, the "Außerorts" column is dropped from the grid.
        /// </summary>
        private void InitTagegeldAutomatik()
        {
            if(!ViewModel.IsTagegeldAutomatikAktiv)
            {
                SpaltenEntfernen("Außerorts");
            }
        }

        /// <summary>
        /// With ShowUhrzeit, Start and Bis keep their columns and display the time of day;
        /// otherwise both columns are removed.
        /// </summary>
        private void InitTimeFields()
        {
            string[] timeFields = new[] {"Start", "Bis"};
            if (ViewModel.ShowUhrzeit)
            {
                DateTimeSpaltenSollenUhrzeitAnzeigen(timeFields);
            }
            else
            {
                SpaltenEntfernen(timeFields);
            }
        }

        private void DateTimeSpaltenSollenUhrzeitAnzeigen(string[] timeFields)
        {
            ((DefaultGridColumnManager)autoGridColumnInitializer1.AutoGridColumnManager.Manager).TimeFields.AddRange(timeFields);
        }

        /// <summary>
        /// Copies the current removal list, appends the given names and writes a new array back.
        /// Example: the six names set in InitializeComponent plus "Außerorts" give seven entries.
        /// </summary>
        private void SpaltenEntfernen(params string[] spalten)
        {
            var columnNamesToRemove = new List<string>(autoGridColumnInitializer1.ColumnNamesToRemove);
            columnNamesToRemove.AddRange(spalten);
            autoGridColumnInitializer1.ColumnNamesToRemove = columnNamesToRemove.ToArray();
        }

        /// <summary>
        /// editorWrapperControlMitarbeiter is assigned only in OnHandleCreated, so this method
        /// needs that to have run first. DefineHiddenFields extends the column removal list here,
        /// later than the removals made in the constructor.
        /// </summary>
        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);
            DefineHiddenFields();
            var bindingMember = new ControlDataBinder(ViewModel, "EditValue");

            // Seeds the view model with the employee currently in the editor before the binding
            // exists, so both start with the same value. A value that is not an int yields null.
            ViewModel.MitarbeiterId = editorWrapperControlMitarbeiter.EditValue as int?;
            bindingMember.BindTo(editorWrapperControlMitarbeiter.Edit, nameof(ViewModel.MitarbeiterId), nameof(editorWrapperControlMitarbeiter.Edit.EditValue));
            bindingMember.BindTo(gbDateTimePickerDatum, nameof(ViewModel.Datum), nameof(gbDateTimePickerDatum.EditValue));
            bindingMember.BindTo(gbDateTimePickerDatumBis, nameof(ViewModel.DatumBis), nameof(gbDateTimePickerDatumBis.EditValue));
            bindingMember.BindTo(textEditAuftragInfo, nameof(ViewModel.AuftragInfo), nameof(textEditAuftragInfo.EditValue));
            // The header editors' ReadOnly is bound to view model flags: the travel times follow
            // AbfahrtRückkehrReadOnly, and the two per-diem fields follow TGsteuerReadOnly.
            bindingMember.BindTo(textEditAbfahrt, nameof(ViewModel.AbfahrtRückkehrReadOnly), nameof(textEditAbfahrt.ReadOnly));
            bindingMember.BindTo(textEditRückkehr, nameof(ViewModel.AbfahrtRückkehrReadOnly), nameof(textEditRückkehr.ReadOnly));
            bindingMember.BindTo(textEditSteuerFrei, nameof(ViewModel.TGsteuerReadOnly), nameof(textEditSteuerFrei.ReadOnly));
            bindingMember.BindTo(textEditSteuerPflichtig, nameof(ViewModel.TGsteuerReadOnly), nameof(textEditSteuerPflichtig.ReadOnly));
            // nameof(textEditZulagen1.ReadOnly) evaluates to "ReadOnly", so the allowance and
            // expense editors follow the view model's own ReadOnly property.
            bindingMember.BindTo(textEditZulagen1, nameof(textEditZulagen1.ReadOnly), nameof(textEditZulagen1.ReadOnly));
            bindingMember.BindTo(textEditZulagen2, nameof(textEditZulagen2.ReadOnly), nameof(textEditZulagen2.ReadOnly));
            bindingMember.BindTo(textEditZulagen3, nameof(textEditZulagen3.ReadOnly), nameof(textEditZulagen3.ReadOnly));
            bindingMember.BindTo(textEditAuslagen, nameof(textEditAuslagen.ReadOnly), nameof(textEditAuslagen.ReadOnly));

            // The values come from a second source, TagestammWerte, whose property names are given
            // as strings.
            var bindingMemberTagegeldwerte = new ControlDataBinder(ViewModel.TagestammWerte, "EditValue");
            // NullValue is an empty string, so a null departure or return time shows as an empty
            // field.
            bindingMemberTagegeldwerte.BindTo(textEditAbfahrt, "Abfahrt", nameof(textEditAbfahrt.EditValue)).NullValue = string.Empty;
            bindingMemberTagegeldwerte.BindTo(textEditRückkehr, "Rückkehr", nameof(textEditRückkehr.EditValue)).NullValue = string.Empty;
            bindingMemberTagegeldwerte.BindTo(textEditSteuerFrei, "SteuerFrei", nameof(textEditSteuerFrei.EditValue));
            bindingMemberTagegeldwerte.BindTo(textEditSteuerPflichtig, "SteuerPflichtig", nameof(textEditSteuerPflichtig.EditValue));
            bindingMemberTagegeldwerte.BindTo(textEditZulagen1, "Zulage1", nameof(textEditZulagen1.EditValue));
            bindingMemberTagegeldwerte.BindTo(textEditZulagen2, "Zulage2", nameof(textEditZulagen2.EditValue));
            bindingMemberTagegeldwerte.BindTo(textEditZulagen3, "Zulage3", nameof(textEditZulagen3.EditValue));
            bindingMemberTagegeldwerte.BindTo(textEditAuslagen, "Auslage", nameof(textEditAuslagen.EditValue));

            // Only the two tax fields need an explicit repaint on change; see
            // RefreshTagegelder_PropertyChanged.
            ViewModel.TagestammWerte.PropertyChanged += RefreshTagegelder_PropertyChanged;

            // Each PropertyChanged raised by notify is dispatched by property name in
            // ExecuteBindingFor.
            notify.PropertyChanged += (_, e) => ExecuteBindingFor(e.PropertyName);
            // The Nebenkosten button passes the focused day line as its command parameter,
            // evaluated at click time.
            simpleButtonNebenkosten.AddCommand(ViewModel.NebenkostenCommand, o => GetSelectedTagezeileNodeItem());
            simpleButtonWiederholen.AddCommand(ViewModel.WiederholenCommand);

            // The view model's selection follows the grid focus. A focused row that is not an
            // ITagezeileNodeItem sets the selection to null.
            gridView1.FocusedRowObjectChanged += (_, e) =>
            {
                ViewModel.SelectedTagezeile = e.Row as ITagezeileNodeItem;
            };
        }

        /// <summary>
        /// Forces a repaint of the tax-free and taxable editors when those values change in
        /// TagestammWerte; all other properties are ignored.
        /// </summary>
        private void RefreshTagegelder_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "SteuerFrei":
                    textEditSteuerFrei.Refresh();
                    break;
                case "SteuerPflichtig":
                    textEditSteuerPflichtig.Refresh();
                    break;
            }
        }

        /// <summary>
        /// Exactly one of two column sets is removed: with time entry allowed, Nachtarbeit goes;
        /// otherwise Start, Pause and Bis go.
        /// </summary>
        private void DefineHiddenFields()
        {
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
            var columnNamesToRemove = new[] { "Start", "Pause", "Bis" };
            AddtoColumnNamesToRemove(columnNamesToRemove);
        }

        private void ShowTagezeileMitUhrzeit()
        {
            var columnNamesToRemove = new[] { "Nachtarbeit" };
            AddtoColumnNamesToRemove(columnNamesToRemove);
        }

        /// <summary>
        /// Concatenate returns the combined list, which replaces the previous array.
        /// </summary>
        private void AddtoColumnNamesToRemove(string[] columnNamesToRemove)
        {
            autoGridColumnInitializer1.ColumnNamesToRemove = autoGridColumnInitializer1.ColumnNamesToRemove.Concatenate(columnNamesToRemove);
        }

        /// <summary>
        /// Property names not listed in the switch are ignored.
        /// </summary>
        private void ExecuteBindingFor(string propertyName)
        {
            switch(propertyName)
            {
                case nameof(ViewModel.Datum):
                    gbDateTimePickerDatum.EditValue = ViewModel.Datum;
                    break;
                // The end date picker's allowed range follows the view model's minimum and
                // maximum.
                case nameof(ViewModel.DatumBisMinValue):
                    gbDateTimePickerDatumBis.Properties.MinValue = ViewModel.DatumBisMinValue;
                    break;
                case nameof(ViewModel.DatumBisMaxValue):
                    gbDateTimePickerDatumBis.Properties.MaxValue = ViewModel.DatumBisMaxValue;
                    break;
                // Besides the editor, the form's ID is set to the employee id as text, or to null
                // when no employee is set.
                case nameof(ViewModel.MitarbeiterId):
                    editorWrapperControlMitarbeiter.EditValue = ViewModel.MitarbeiterId;
                    FormDetail.ID = ViewModel.MitarbeiterId?.ToString();
                    break;
                case nameof(ViewModel.GesamtstundenFehler):
                    ShowFehlerInGeleistetColumn();
                    break;
                // Setting null first makes the grid drop the old binding, so even the same list
                // instance is bound anew. BeginUpdate/EndUpdate in try/finally keeps painting
                // suspended across both assignments and resumes it even if an assignment throws.
                // Afterwards the add-row permission is reapplied for the new data.
                case nameof(ViewModel.DataSource):
                    try
                    {
                        gridControl1.BeginUpdate();

                        gridControl1.DataSource = null;
                        gridControl1.DataSource = ViewModel.DataSource;
                    }
                    finally
                    {
                        gridControl1.EndUpdate();
                    }
                    policyInitializer.SetAllowAddRows(null);
                    break;
                // A change of ReadOnly reapplies the add-row permission and recomputes the first
                // tab stop of the header editors.
                case nameof(ViewModel.ReadOnly):
                    policyInitializer.SetAllowAddRows(null);
                    tabStopInitializer.SetFirstTabStop();
                    break;
                // Batch mode switches the hosting form's AutoSave. FindForm must return a
                // FormDetail here, or the cast throws.
                case nameof(ViewModel.BatchMode):
                    ((FormDetail) FindForm()).AutoSave = ViewModel.BatchMode;
                    break;
                case nameof(ViewModel.AbfahrtRückkehrReadOnly):
                case nameof(ViewModel.TGsteuerReadOnly):
                    tabStopInitializer.SetFirstTabStop();
                    break;
                case nameof(ViewModel.DenyMitarbeiterChanging):
                    editorWrapperControlMitarbeiter.Edit.ReadOnly = ViewModel.DenyMitarbeiterChanging;
                    break;
            }
        }

        /// <summary>
        /// Puts an error icon and the message on the StundenGeleistet column when the view model
        /// reports a total-hours error. When the message is null or empty, both are cleared.
        /// </summary>
        private void ShowFehlerInGeleistetColumn()
        {
            var info = ToolTipInfo();
            SetColumnToolTip(info);
        }

        private void SetColumnToolTip((Bitmap image, string toolTip) info)
        {
            // The column is looked up by field name. If StundenGeleistet is not among the grid
            // columns, the null column throws on the next line.
            GridColumn column = gridView1.Columns["StundenGeleistet"];
            column.ImageOptions.Image = info.image;
            column.ToolTip = info.toolTip;
        }

        private (Bitmap image, string toolTip) ToolTipInfo()
        {
            if(!string.IsNullOrEmpty(ViewModel.GesamtstundenFehler))
            {
                return (ErrorIcon.Image, ViewModel.GesamtstundenFehler);
            }
            return (null, null);
        }

        /// <summary>
        /// Returns null when no row is focused or when the focused row is not a day line.
        /// </summary>
        private ITagezeileNodeItem GetSelectedTagezeileNodeItem()
        {
            return gridView1.GetFocusedRow() as ITagezeileNodeItem;
        }

        /// <summary>
        /// Validation of the two date pickers and reloading of grid columns on form activation are
        /// attached here; neither initializer is kept in a field.
        /// </summary>
        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();
            if(DesignMode)
            {
                return; // ansonsten stürzt der DevExpress-Designer bei generics referenzen ab
            }
            new TagebuchDatumValidatingInitializer(this, gbDateTimePickerDatum, gbDateTimePickerDatumBis);
            new ReloadGridColumnsOnFormActivated(FindForm(), autoGridColumnInitializer1);
        }

        /// <summary>
        /// The order filter is set to diary mode with archived orders hidden. The activity-type and
        /// group behaviours receive lambdas, so the hidden sets and rights are read each time the
        /// behaviours evaluate them, not once here.
        /// </summary>
        private void InitRepositoryFilter()
        {
            var filterAuftrag = (AuftragFilter)autoGridColumnInitializer1.AutoGridColumnManager.RepositoryItemAdapter.GetConfigurator("GBAuftrag").FindFilter;
            filterAuftrag.IsTagebuch = true;
            filterAuftrag.ShowArchivierte = false;

            //Schutz für geschützte Tätigkeitsarten
            IRepositoryItemConfigurator configTätigkeitsart = autoGridColumnInitializer1.AutoGridColumnManager.RepositoryItemAdapter.GetConfigurator("GBTätigkeitsart");
            new FilterTätigkeitsartBehavior(gridView1,
                                            configTätigkeitsart,
                                            () => ViewModel.HiddenTätigkeitsarten,
                                            () => GEObüroMain.meineRechte.Geschützte_Tätigkeiten,
                                            false);

            IRepositoryItemConfigurator configMitarbeitergruppe = autoGridColumnInitializer1.AutoGridColumnManager.RepositoryItemAdapter.GetConfigurator("GBMitarbeitergruppe");
            new FilterAbrechnenAlsBehavior(gridView1, configMitarbeitergruppe, () => ViewModel.HiddenMitarbeitergruppen);
        }

        /// <summary>
        /// Registers the width handler with the column manager; see Manager_CustomConfigureColumn.
        /// </summary>
        private void ConfigureColumns()
        {
            autoGridColumnInitializer1.AutoGridColumnManager.CustomConfigureColumn += Manager_CustomConfigureColumn;
        }

        /// <summary>
        /// Both hour columns get a width of 200; every other column is left as configured.
        /// </summary>
        private void Manager_CustomConfigureColumn(GridColumn gridColumn)
        {
            // ist eigentlich schon in AutoGridColumnManager.ConfigureColumn. Dort passiert es aber zu früh, so dass es vom Grid nicht mehr übernommmen wird
            switch(gridColumn.FieldName)
            {
                case "StundenAbzurechnen":
                case "StundenGeleistet":
                    gridColumn.Width = 200;
                    break;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the header editors, the two buttons and the grid inside one layout control, with
        /// captions, masks and sizes largely taken from resources. The grid shows its new-item row
        /// at the bottom and focuses new rows automatically. The removal list starts with Datum,
        /// abgerechnet, _Kosten, Kosten, Id and MitarbeiterId, and the other methods extend it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBTagebuch));
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions1 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            this.gbDateTimePickerDatum = new VELVORA.Core.Forms.GBDateTimePicker();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.textEditAuftragInfo = new DevExpress.XtraEditors.TextEdit();
            this.textEditZulagen2 = new DevExpress.XtraEditors.TextEdit();
            this.textEditZulagen1 = new DevExpress.XtraEditors.TextEdit();
            this.textEditZulagen3 = new DevExpress.XtraEditors.TextEdit();
            this.textEditAuslagen = new DevExpress.XtraEditors.TextEdit();
            this.textEditSteuerPflichtig = new DevExpress.XtraEditors.TextEdit();
            this.textEditSteuerFrei = new DevExpress.XtraEditors.TextEdit();
            this.textEditRückkehr = new DevExpress.XtraEditors.TextEdit();
            this.textEditAbfahrt = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonWiederholen = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonNebenkosten = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.gbDateTimePickerDatumBis = new VELVORA.Core.Forms.GBDateTimePicker();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.controlPathProvider1 = new VELVORA.GEObüro.Forms.Settings.ControlPathProvider(this.components);
            this.autoGridColumnInitializer1 = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAuftragInfo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditZulagen2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditZulagen1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditZulagen3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAuslagen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSteuerPflichtig.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSteuerFrei.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditRückkehr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAbfahrt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // gbDateTimePickerDatum
            // 
            resources.ApplyResources(this.gbDateTimePickerDatum, "gbDateTimePickerDatum");
            this.gbDateTimePickerDatum.Name = "gbDateTimePickerDatum";
            this.gbDateTimePickerDatum.StyleController = this.layoutControl1;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.textEditAuftragInfo);
            this.layoutControl1.Controls.Add(this.textEditZulagen2);
            this.layoutControl1.Controls.Add(this.textEditZulagen1);
            this.layoutControl1.Controls.Add(this.textEditZulagen3);
            this.layoutControl1.Controls.Add(this.textEditAuslagen);
            this.layoutControl1.Controls.Add(this.textEditSteuerPflichtig);
            this.layoutControl1.Controls.Add(this.textEditSteuerFrei);
            this.layoutControl1.Controls.Add(this.textEditRückkehr);
            this.layoutControl1.Controls.Add(this.textEditAbfahrt);
            this.layoutControl1.Controls.Add(this.simpleButtonWiederholen);
            this.layoutControl1.Controls.Add(this.simpleButtonNebenkosten);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.gbDateTimePickerDatumBis);
            this.layoutControl1.Controls.Add(this.gbDateTimePickerDatum);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2070, 432, 250, 350);
            this.layoutControl1.OptionsFocus.EnableAutoTabOrder = false;
            this.layoutControl1.OptionsSerialization.DiscardOldItems = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // textEditAuftragInfo
            // 
            resources.ApplyResources(this.textEditAuftragInfo, "textEditAuftragInfo");
            this.textEditAuftragInfo.Name = "textEditAuftragInfo";
            this.textEditAuftragInfo.Properties.ReadOnly = true;
            this.textEditAuftragInfo.StyleController = this.layoutControl1;
            // 
            // textEditZulagen2
            // 
            resources.ApplyResources(this.textEditZulagen2, "textEditZulagen2");
            this.textEditZulagen2.Name = "textEditZulagen2";
            this.textEditZulagen2.Properties.Mask.EditMask = resources.GetString("textEditZulagen2.Properties.Mask.EditMask");
            this.textEditZulagen2.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditZulagen2.Properties.Mask.MaskType")));
            this.textEditZulagen2.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditZulagen2.Properties.Mask.UseMaskAsDisplayFormat")));
            this.textEditZulagen2.StyleController = this.layoutControl1;
            // 
            // textEditZulagen1
            // 
            resources.ApplyResources(this.textEditZulagen1, "textEditZulagen1");
            this.textEditZulagen1.Name = "textEditZulagen1";
            this.textEditZulagen1.Properties.Mask.EditMask = resources.GetString("textEditZulagen1.Properties.Mask.EditMask");
            this.textEditZulagen1.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditZulagen1.Properties.Mask.MaskType")));
            this.textEditZulagen1.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditZulagen1.Properties.Mask.UseMaskAsDisplayFormat")));
            this.textEditZulagen1.StyleController = this.layoutControl1;
            // 
            // textEditZulagen3
            // 
            resources.ApplyResources(this.textEditZulagen3, "textEditZulagen3");
            this.textEditZulagen3.Name = "textEditZulagen3";
            this.textEditZulagen3.Properties.Mask.EditMask = resources.GetString("textEditZulagen3.Properties.Mask.EditMask");
            this.textEditZulagen3.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditZulagen3.Properties.Mask.MaskType")));
            this.textEditZulagen3.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditZulagen3.Properties.Mask.UseMaskAsDisplayFormat")));
            this.textEditZulagen3.StyleController = this.layoutControl1;
            // 
            // textEditAuslagen
            // 
            resources.ApplyResources(this.textEditAuslagen, "textEditAuslagen");
            this.textEditAuslagen.Name = "textEditAuslagen";
            this.textEditAuslagen.Properties.Mask.EditMask = resources.GetString("textEditAuslagen.Properties.Mask.EditMask");
            this.textEditAuslagen.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditAuslagen.Properties.Mask.MaskType")));
            this.textEditAuslagen.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditAuslagen.Properties.Mask.UseMaskAsDisplayFormat")));
            this.textEditAuslagen.StyleController = this.layoutControl1;
            // 
            // textEditSteuerPflichtig
            // 
            resources.ApplyResources(this.textEditSteuerPflichtig, "textEditSteuerPflichtig");
            this.textEditSteuerPflichtig.Name = "textEditSteuerPflichtig";
            this.textEditSteuerPflichtig.Properties.Mask.EditMask = resources.GetString("textEditSteuerPflichtig.Properties.Mask.EditMask");
            this.textEditSteuerPflichtig.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditSteuerPflichtig.Properties.Mask.MaskType")));
            this.textEditSteuerPflichtig.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditSteuerPflichtig.Properties.Mask.UseMaskAsDisplayFormat")));
            this.textEditSteuerPflichtig.StyleController = this.layoutControl1;
            // 
            // textEditSteuerFrei
            // 
            resources.ApplyResources(this.textEditSteuerFrei, "textEditSteuerFrei");
            this.textEditSteuerFrei.Name = "textEditSteuerFrei";
            this.textEditSteuerFrei.Properties.Mask.EditMask = resources.GetString("textEditSteuerFrei.Properties.Mask.EditMask");
            this.textEditSteuerFrei.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditSteuerFrei.Properties.Mask.MaskType")));
            this.textEditSteuerFrei.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditSteuerFrei.Properties.Mask.UseMaskAsDisplayFormat")));
            this.textEditSteuerFrei.StyleController = this.layoutControl1;
            // 
            // textEditRückkehr
            // 
            resources.ApplyResources(this.textEditRückkehr, "textEditRückkehr");
            this.textEditRückkehr.Name = "textEditRückkehr";
            this.textEditRückkehr.Properties.Mask.EditMask = resources.GetString("textEditRückkehr.Properties.Mask.EditMask");
            this.textEditRückkehr.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditRückkehr.Properties.Mask.MaskType")));
            this.textEditRückkehr.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditRückkehr.Properties.Mask.UseMaskAsDisplayFormat")));
            this.textEditRückkehr.StyleController = this.layoutControl1;
            // 
            // textEditAbfahrt
            // 
            resources.ApplyResources(this.textEditAbfahrt, "textEditAbfahrt");
            this.textEditAbfahrt.Name = "textEditAbfahrt";
            this.textEditAbfahrt.Properties.DisplayFormat.FormatString = "hh:mm";
            this.textEditAbfahrt.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.textEditAbfahrt.Properties.EditFormat.FormatString = "hh:mm";
            this.textEditAbfahrt.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.textEditAbfahrt.Properties.Mask.EditMask = resources.GetString("textEditAbfahrt.Properties.Mask.EditMask");
            this.textEditAbfahrt.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditAbfahrt.Properties.Mask.MaskType")));
            this.textEditAbfahrt.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditAbfahrt.Properties.Mask.UseMaskAsDisplayFormat")));
            this.textEditAbfahrt.StyleController = this.layoutControl1;
            // 
            // simpleButtonWiederholen
            // 
            resources.ApplyResources(this.simpleButtonWiederholen, "simpleButtonWiederholen");
            this.simpleButtonWiederholen.Name = "simpleButtonWiederholen";
            this.simpleButtonWiederholen.StyleController = this.layoutControl1;
            // 
            // simpleButtonNebenkosten
            // 
            resources.ApplyResources(this.simpleButtonNebenkosten, "simpleButtonNebenkosten");
            this.simpleButtonNebenkosten.Name = "simpleButtonNebenkosten";
            this.simpleButtonNebenkosten.StyleController = this.layoutControl1;
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ToolTipController = this.toolTipController1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsNavigation.AutoFocusNewRow = true;
            this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gbDateTimePickerDatumBis
            // 
            resources.ApplyResources(this.gbDateTimePickerDatumBis, "gbDateTimePickerDatumBis");
            this.gbDateTimePickerDatumBis.Name = "gbDateTimePickerDatumBis";
            this.gbDateTimePickerDatumBis.StyleController = this.layoutControl1;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.layoutControlGroup4,
            this.layoutControlGroup5,
            this.emptySpaceItem3,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(994, 476);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.gbDateTimePickerDatum;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.layoutControlItem2.Size = new System.Drawing.Size(182, 24);
            this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(35, 13);
            this.layoutControlItem2.TextToControlDistance = 5;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.gbDateTimePickerDatumBis;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(182, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.layoutControlItem3.Size = new System.Drawing.Size(164, 24);
            this.layoutControlItem3.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(17, 13);
            this.layoutControlItem3.TextToControlDistance = 5;
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem5});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 24);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(188, 93);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.textEditAbfahrt;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(164, 24);
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.textEditRückkehr;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(164, 24);
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutControlGroup3
            // 
            resources.ApplyResources(buttonImageOptions1, "buttonImageOptions1");
            buttonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
            this.layoutControlGroup3.CustomHeaderButtons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton(resources.GetString("layoutControlGroup3.CustomHeaderButtons"), ((bool)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons1"))), buttonImageOptions1, ((DevExpress.XtraBars.Docking2010.ButtonStyle)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons2"))), resources.GetString("layoutControlGroup3.CustomHeaderButtons3"), ((int)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons4"))), ((bool)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons5"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons6"))), ((bool)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons7"))), ((bool)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons8"))), ((bool)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons9"))), resources.GetObject("layoutControlGroup3.CustomHeaderButtons10"), ((int)(resources.GetObject("layoutControlGroup3.CustomHeaderButtons11"))))});
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            this.layoutControlGroup3.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItem7});
            this.layoutControlGroup3.Location = new System.Drawing.Point(188, 24);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(188, 93);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.textEditSteuerFrei;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(164, 24);
            resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.textEditSteuerPflichtig;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(164, 24);
            resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
            this.layoutControlItem7.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutControlGroup4
            // 
            resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11,
            this.layoutControlItem10,
            this.layoutControlItem8,
            this.layoutControlItem9});
            this.layoutControlGroup4.Location = new System.Drawing.Point(376, 24);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(321, 93);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.textEditAuslagen;
            this.layoutControlItem11.Location = new System.Drawing.Point(138, 24);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(159, 24);
            resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
            this.layoutControlItem11.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(50, 13);
            this.layoutControlItem11.TextToControlDistance = 3;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.textEditZulagen3;
            this.layoutControlItem10.Location = new System.Drawing.Point(138, 0);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(159, 24);
            resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
            this.layoutControlItem10.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(50, 13);
            this.layoutControlItem10.TextToControlDistance = 3;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.textEditZulagen1;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(138, 24);
            resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
            this.layoutControlItem8.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(50, 13);
            this.layoutControlItem8.TextToControlDistance = 3;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.textEditZulagen2;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(138, 24);
            resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
            this.layoutControlItem9.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(50, 13);
            this.layoutControlItem9.TextToControlDistance = 3;
            // 
            // layoutControlGroup5
            // 
            resources.ApplyResources(this.layoutControlGroup5, "layoutControlGroup5");
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem12,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.emptySpaceItem2,
            this.layoutControlItem16});
            this.layoutControlGroup5.Location = new System.Drawing.Point(0, 117);
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.Size = new System.Drawing.Size(974, 339);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.gridControl1;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(950, 244);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.simpleButtonNebenkosten;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 268);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(164, 26);
            this.layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.simpleButtonWiederholen;
            this.layoutControlItem14.Location = new System.Drawing.Point(164, 268);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(164, 26);
            this.layoutControlItem14.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.Location = new System.Drawing.Point(328, 268);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(622, 26);
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.textEditAuftragInfo;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 244);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(950, 24);
            this.layoutControlItem16.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
            this.emptySpaceItem3.Location = new System.Drawing.Point(697, 24);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(277, 93);
            // 
            // emptySpaceItem1
            // 
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(346, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(628, 24);
            // 
            // controlPathProvider1
            // 
            this.controlPathProvider1.PrefixName = "Tagebuch";
            // 
            // autoGridColumnInitializer1
            // 
            this.autoGridColumnInitializer1.ColumnNamesToRemove = new string[] {
        "Datum",
        "abgerechnet",
        "_Kosten",
        "Kosten",
        "Id",
        "MitarbeiterId"};
            this.autoGridColumnInitializer1.GridControl = this.gridControl1;
            // 
            // GBTagebuch
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "GBTagebuch";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEditAuftragInfo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditZulagen2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditZulagen1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditZulagen3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAuslagen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSteuerPflichtig.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSteuerFrei.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditRückkehr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAbfahrt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// When disposing, releases context and the component container if they are set. context is
        /// cleared after disposal, so a second call skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(context != null)
                {
                    context.Dispose();
                    context = null;
                }
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The employee editor is taken from the navigator here, the only place it is assigned, and
        /// everything that reads editorWrapperControlMitarbeiter depends on this. The navigation
        /// commands are registered with the form's previous/next commands and the toolbar buttons
        /// are wired before the base call runs.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            editorWrapperControlMitarbeiter = (EditorWrapperControl)(Navigator.Control);
            FormDetail formDetail = FormDetail;
            ViewModel.PrevNavigationCommand.RegisterForCanExecuteChanged(formDetail.NavigateToPreviousCommand);
            ViewModel.NextNavigationCommand.RegisterForCanExecuteChanged(formDetail.NavigateToNextCommand);
            InitializeNavigationButtons(formDetail);
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Wires the previous button first, then the next one. Both put the view model's day
        /// navigation commands onto the form's menu buttons.
        /// </summary>
        private void InitializeNavigationButtons(FormDetail formDetail)
        {
            InitializePreviousButton(formDetail);
            InitializeNextButton(formDetail);
        }

        private void InitializePreviousButton(FormDetail formDetail)
        {
            formDetail.MenuManager.barButtonItemRückwärts.Command = ViewModel.PrevNavigationCommand;
            formDetail.MenuManager.barButtonItemRückwärts.Caption = "Vorheriger Tag";
        }

        private void InitializeNextButton(FormDetail formDetail)
        {
            formDetail.MenuManager.barButtonItemVorwärts.Command = ViewModel.NextNavigationCommand;
            formDetail.MenuManager.barButtonItemVorwärts.Caption = "Nächster Tag";
        }

        /// <summary>
        /// Takes the employee editor's text up to the first tab as the title. Split returns at
        /// least one element, so an empty text yields "". With a date in the start picker, " am "
        /// and the short date are appended.
        /// </summary>
        public override string getElementName()
        {
            string[] parts = editorWrapperControlMitarbeiter.Edit.Text.Split('\t');
            if(gbDateTimePickerDatum.Value is DateTime)
            {
                parts[0] += " am " + ((DateTime)gbDateTimePickerDatum.Value).ToShortDateString();
            }
            return parts[0];
        }

        /// <summary>
        /// Appends a table of the eight header values after the base report, then writes the grid.
        /// The base result is returned unchanged.
        /// </summary>
        public override bool WriteReport(Reports.ReportWriter rp)
        {
            bool result = base.WriteReport(rp);
            rp.OpenTag("table");
            {
                // Each label comes from ML.ml.ml_string, which is given an id and a fallback text.
                rp.WritePaar(ML.ml.ml_string(1654, "Abfahrt"), textEditAbfahrt);
                rp.WritePaar(ML.ml.ml_string(1655, "Rückkehr"), textEditRückkehr);
                rp.WritePaar(ML.ml.ml_string(1649, "Tagegeld steuerfrei"), textEditSteuerFrei);
                rp.WritePaar(ML.ml.ml_string(1650, "Tagegeld steuerpflichtig"), textEditSteuerPflichtig);
                rp.WritePaar(ML.ml.ml_string(1776, "Zulagen 1"), textEditZulagen1);
                rp.WritePaar(ML.ml.ml_string(1777, "Zulagen 2"), textEditZulagen2);
                rp.WritePaar(ML.ml.ml_string(1778, "Zulagen 3"), textEditZulagen3);
                rp.WritePaar(ML.ml.ml_string(1553, "Auslagen"), textEditAuslagen);
            }
            rp.CloseTag();
            rp.Write(gridControl1, false);
            return result;
        }

        /// <summary>
        /// Registers the grid under a fixed key with the caption "Tagezeilen"; the constructor
        /// hooks this to SettingsControlManager.QueryItems.
        /// </summary>
        protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
        {
            settingItemProvider.Add(gridControl1, "63673E0F-39B1-42FC-9AF4-58977C06869A", "Tagezeilen");
        }
    }
}
