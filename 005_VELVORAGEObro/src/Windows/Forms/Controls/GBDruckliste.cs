/*
 * Shows the print list and its commands in a grid. The constructor gives the view model two
 * delegates, one to read the selected rows and one to unselect an item. It then maps foreign-key
 * columns, hides columns, sets the print list policy and registers the control as IExecutor. The
 * rest of the wiring runs in InitDataBinding after the base binding: the progress form, context
 * menu, delete handling, status edits and the move-to-Ablage button. Delete and move-to-Ablage act
 * on all rows when none are selected and clear the selection afterwards. A refresh asked for while
 * the control is hidden waits until the next Enter. Closing the form is cancelled while the view
 * model reports it cannot be closed.
 */
using Autofac;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Reflection;
using VELVORA.Core.Security;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Drucken.Forms;
using VELVORA.GEObüro.Drucken.Initializer;
using VELVORA.GEObüro.Drucken.Policies;
using VELVORA.GEObüro.Drucken.ViewModel;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autofac.Features.AttributeFilters;
using DevExpress.XtraGrid;
using VELVORA.GEObüro.ViewModels;
using Timer = System.Windows.Forms.Timer;
using VELVORA.Core.Forms.Settings;
using DevExpress.XtraGrid.Views.Base;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBDruckliste : GridControlView<DrucklisteViewModel>, IExecutor
    {
        /// <summary>
        /// Set when a refresh is requested while the control is hidden. OnEnter clears it by
        /// refreshing.
        /// </summary>
        bool needsUpdate;
        GBDrucklisteControl control;
        GridControlBarSettingsInitializer barSettingsInitializer;

        public GBDruckliste(DrucklisteViewModel viewModel, GBDrucklisteControl control)
            : base(viewModel, control, control.GridControl)
        {
            ViewModel.GetSelectedViewitems = GetSelectedViewItems;
            ViewModel.UnSelectItem = UnSelectItem;

            this.control = control;

            SettingsControlManager.QueryItems += provider => AddSettingItems(provider);

            this.AllowDeleteRows = false;

            deleteable = true;
            notDeleteableIfGridFocused = true;

            InitExecutor();
            InitColumns();
            InitPolicies();
            InitActiveLoaderfilter();
        }

        /// <summary>
        /// The view model's DataSource must implement IList&lt;IDrucklisteItem&gt;. The item's list
        /// index is turned into a grid row handle, and that row is unselected.
        /// </summary>
        private void UnSelectItem(IDrucklisteItem item)
        {
            var mainView = control.GridView as ColumnView;
            var index = ((IList<IDrucklisteItem>)ViewModel.DataSource).IndexOf(item);
            var rowHandle = mainView.GetRowHandle(index);
            mainView.UnselectRow(rowHandle);
        }

        private void InitColumns()
        {
            InitForeignKeyColumnNames();
            InitColumnNamesToRemove();
        }

        private void RegisterContextMenu()
        {
            // If the host form is not a FormDetail, the cast throws.
            var mainForm = (FormDetail)FindForm();

            // The data source lambdas are read when a menu entry is used, not now. The address and
            // order entries call OnAktualisieren after their changes.
            GridControl.CreateOrGetContextMenu()
                .AddRowHeaderMonitor()
                .AddDruckliste((GridView)GridControl.MainView, ViewModel.StarteDruckCommand, ViewModel.StoppeDruckCommand, ViewModel.DeleteCommand, ViewModel.EndDokumentMonitorCommand, ViewModel.GetSelectedViewitems)
                .AddDokumente((GridView)GridControl.MainView, () => ViewModel.DataSource)
                .AddAdresse((GridView)GridControl.MainView, mainForm, () => ViewModel.DataSource, OnAktualisieren)
                .AddAufträge((GridView)GridControl.MainView, mainForm, () => ViewModel.DataSource, OnAktualisieren);
        }

        private void InitExecutor()
        {
            // The column manager resolves IExecutor to this control for CanExecute, Execute and
            // double-click. ExternallyOwned keeps the container from disposing it.
            control.AutoGridColumnInitializer.AutoGridColumnManager.ContainerBuilder.Register<IExecutor>(c => this).ExternallyOwned().SingleInstance();
        }

        /// <summary>
        /// Each id column is paired with a lookup name. BenutzerId, BenutzerBearbeiterId and
        /// ÜbergebenVonBenutzerId all resolve through "#Benutzer".
        /// </summary>
        private void InitForeignKeyColumnNames()
        {
            control.AddForeignKey("BenutzerId", "#Benutzer");
            control.AddForeignKey("BenutzerBearbeiterId", "#Benutzer");
            control.AddForeignKey("ÜbergebenVonBenutzerId", "#Benutzer");
            control.AddForeignKey("DruckartId", "#Druckart");
            control.AddForeignKey("DokumentId", "#Dokument");
            control.AddForeignKey("AuftragId", "#Auftrag");
            control.AddForeignKey("AdressId", "#Adresse");
            control.AddForeignKey("Status", "#DruckStatus");
            control.AddForeignKey("VorgangsartId", "#Vorgangsart");
        }

        private void InitColumnNamesToRemove()
        {
            control.ColumnNamesToRemove = new string[] {
                "DrucklisteId",
                "DokumentErzeugt" };
        }

        private void InitPolicies()
        {
            DefaultPolicyManager policyManager = new(new DrucklistePolicy());
            control.AutoGridColumnInitializer.AutoGridColumnManager.SetPolicyManager(control.GridView, policyManager);
        }

        private void InitActiveLoaderfilter()
        {
            control.AutoGridColumnInitializer.ActiveLoaderFilter = true;
        }

        private void InitMoveToAblageProgressInfo()
        {
            // Each BeginProgress opens a new, non-modal ProgressForm on the shared progress info.
            ViewModel.MoveToAblageProgressInfo.BeginProgress += (_, __) =>
            {
                var progressForm = new ProgressForm(ViewModel.MoveToAblageProgressInfo);
                progressForm.SetProgressStartValues();
                progressForm.Show();
            };
        }

        private void InitDeleteCommand()
        {
            // These initializers are created for their effect on the grid; the references are not
            // kept.
            _ = new DrucklisteGridDeleteCommandInitializer(control.GridControl, ViewModel.DeleteCommand);
            _ = new GridControlDeleteRowsByKeyInitializer(control.GridControl);
        }

        private void InitMultipleDruckStatusEdits()
        {
            _ = new DrucklisteChangeDruckStatusForMultipleRowsInitializer(control.GridView, ViewModel);
        }

        private void AddSettingItems(ISettingItemProvider provider)
        {
            provider.Add(control.GridControl, "FF0994BE-3BEF-455E-AACE-5E58D10428CB");
            barSettingsInitializer = provider.Add(control.Bar, control.GridControl, "4A66E8AE-20B1-4456-8C50-12CAD9ABC494");
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            // The base binding runs first, so the view model commands and DataSource used by the
            // steps below are in place.
            base.InitDataBinding(notify);

            InitMoveToAblageProgressInfo();
            RegisterContextMenu();
            InitDeleteCommand();
            InitMultipleDruckStatusEdits();

            SelectUnselectCommand(ViewModel.MoveToAblageCommand);
            SelectUnselectCommand(ViewModel.DeleteCommand);

            control.SimpleButtonMoveToAblage.AddCommand(ViewModel.MoveToAblageCommand);
        }

        /// <summary>
        /// Executing selects every row when none is selected, and Executed clears the selection.
        /// For example, with 5 rows and none selected, the command sees all 5, and afterwards none
        /// are selected. The result of SelectAllWhenNoSolection is not used here.
        /// </summary>
        private void SelectUnselectCommand(DefaultCommand command)
        {
            command.Executing += (_, __) => SelectAllWhenNoSolection();
            command.Executed += (_, __) => UnselectAll();
        }

        private void UnselectAll() => control.GridView.ClearSelection();

        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();

            if (!DesignMode)
            {
                // Focuses the grid and hooks the form's Closing event once, on first use.
                var form = FindForm();
                control.GridControl.Select();
                form.Closing += Form_Closing;
            }
        }

        private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The close is cancelled whenever CanFormBeClosed returns false.
            e.Cancel = !ViewModel.CanFormBeClosed();
        }

        private IDrucklisteItem[] GetSelectedViewItems()
        {
            var view = control.GridView;

            // Grid rows are the view model's IDrucklisteItem objects, not DataRowViews. With no
            // selection the result is an empty array.
            return view.GetSelectedRows()
                        .Select(r => (IDrucklisteItem)view.GetRow(r))
                        .ToArray();
        }

        /// <summary>
        /// While the control is hidden the reload is skipped and only recorded in needsUpdate.
        /// </summary>
        public override void OnAktualisieren()
        {
            if (Visible)
            {
                needsUpdate = false;
                base.OnAktualisieren();
            }
            else
                needsUpdate = true;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // A refresh skipped while hidden runs here, when the control gets focus.
            if (needsUpdate)
                OnAktualisieren();
        }

        public override void OnLöschen()
        {
            // Delete goes through the view model's DeleteCommand rather than the base row
            // deletion.
            Command.Execute(ViewModel.DeleteCommand);
        }

        private bool SelectAllWhenNoSolection()
        {
            var result = control.GridView.GetSelectedRows().Length == 0;
            if (result)
                control.GridView.SelectAll();

            return result;
        }

        public bool CanExecute(string fieldName)
        {
            // The Status column is never executable, whatever the main form allows.
            if (fieldName == "Status")
                return false;

            return GEObüroMain.gbform.CanExecute(fieldName);
        }

        public void Execute(string tableName, object id)
        {
            // Status links do nothing. Document links open only when an id is present, and every
            // other table goes to the main form.
            if (tableName == "GBDruckStatus")
                return;
            else if (tableName == "GBDokument")
            {
                if (id != null)
                    Dokumente.DokumentenManagement.Instance.OpenDokument((int)id, false, false);
            }
            else
                GEObüroMain.gbform.Execute(tableName, id);
        }

        public bool ExecuteOnDoubleClick => GEObüroMain.gbform.ExecuteOnDoubleClick;
    }
}
