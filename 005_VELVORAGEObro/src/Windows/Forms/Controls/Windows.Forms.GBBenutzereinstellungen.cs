/*
 * Shows user settings records in a read-only grid with commands to save or delete the office
 * default, export and import. The buttons and the context menu take their rows from
 * GetSelectedData, which uses the current user's rows when nothing is selected. The context menu
 * opens only on a row header. When SaveCommand runs, the detail form is closed if
 * ViewModel.CloseView is set. Filters are cleared after settings are restored. The "new" buttons
 * are shown according to the access right, which is checked once per view.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    using DevExpress.Utils.Menu;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using VELVORA.Core.Contracts.Settings;
    using VELVORA.Core.Data;
    using VELVORA.Core.Forms;
    using VELVORA.Core.Forms.Extensions;
    using VELVORA.Core.Forms.Settings;
    using VELVORA.GEObüro.Windows.Forms.Initializer;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;

    public class GBBenutzereinstellungen : GridControlView<GBBenutzereinstellungenViewModel>
    {
        private readonly GBBenutzereinstellungenControl control;
        /// <summary>
        /// This flag and the next make the handle and create-control setup run only once, even if
        /// these callbacks fire again.
        /// </summary>
        private bool isHandleCreated;
        private bool isCreateControl;

        public GBBenutzereinstellungen(GBBenutzereinstellungenViewModel benutzereinstellungenViewModel, GBBenutzereinstellungenControl control)
            : base(benutzereinstellungenViewModel, control, control.GridControl)
        {
            this.control = control;

            InitializeComponent();

            // Only the grid layout is registered for settings; this view registers no bar.
            SettingsControlManager.QueryItems += provider => { AddSettingItems(provider); };



            ReadOnly = true;
            this.control.GridContextMenu.Opening += GridContextMenu_Opening;

            // The close is posted with BeginInvoke, so it runs after the command's Executed
            // handling has finished.
            this.ViewModel.SaveCommand.Executed += (s, e) =>
            {
                if (ViewModel.CloseView)
                {
                    BeginInvoke(new Action(() =>
                    {
                        FormDetail.Close();
                    }));
                }
            };
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (isHandleCreated)
                return;

            isHandleCreated = true;
            // Subscribing only on the first handle creation avoids adding the handler again if the
            // handle is recreated.
            SettingsController.Restored += SettingsController_Restored_ClearFilter;
        }

        private void SettingsController_Restored_ClearFilter(object sender, EventArgs e)
        {
            // Restored settings may include a saved find or column filter; both are cleared so
            // that all records stay visible.
            var gridView = GridControl.MainView as GridView;
            gridView.ClearFindFilter();
            gridView.ClearColumnsFilter();
        }

        private void GridContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Cancels the menu unless the cursor is on a row header.
            e.Cancel = !control.BenutzereinstellungenGridView.IsCursorOnRowHeader();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (Designer.DesignMode)
                return;

            if (isCreateControl)
                return;

            isCreateControl = true;

            // A missing access-right entry counts as allowed, so the "new" buttons show unless the
            // right is present and not allowed.
            var neuErlaubt = GEObüroMain.getZugriffsRecht("Benutzereinstellungen", true)?.Neu.Erlaubt ?? true;
            control.ShowButtons(neuErlaubt);
        }

        /// <summary>
        /// This is a lazy iterator, so the selection is read each time a command enumerates it, not
        /// when the command is bound.
        /// </summary>
        private IEnumerable<DataRow> GetSelectedData()
        {
            var view = control.BenutzereinstellungenGridView;
            int[] intSelRows = view.GetSelectedRows();
            if (intSelRows.Length == 0)
            {
                // set to user own data
                var supportedDataRow = ((DataTable)ViewModel.DataSource).Select("[#Benutzer]=" + GBForm.UserID.ToString());
                foreach (var item in supportedDataRow)
                {
                    yield return item;
                }
            }
            else
            {
                foreach (var intSelRow in intSelRows)
                {
                    // Each selected handle maps to a DataRowView, and its underlying DataRow is
                    // returned.
                    DataRowView childView = (DataRowView)view.GetRow(intSelRow);
                    yield return childView.Row;
                }
            }
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);

            var model = ViewModel;

            control.AlleBenutzerAnzeigen.BindToPoco(model, nameof(ViewModel.AlleBenutzer));

            control.ButtonZurück.AddCommand(model.BüroStandardLöschen);
            // Each of these commands gets the selected rows, or the user's own rows, as its
            // parameter at execution time.
            control.ButtonBüroStandard.AddCommand(model.BüroStandardSpeichern, _ => GetSelectedData());
            control.ButtonExport.AddCommand(model.ExportCommand, _ => GetSelectedData());
            control.ButtonImport.AddCommand(model.ImportCommand);

            control.BenutzereinstellungenGridView.SelectionChanged += (_, __) =>
            {
                // Export availability depends on the selection, so CanExecute is re-evaluated on
                // every selection change.
                model.ExportCommand.RaiseCanExecuteChanged();
            };

            control.MenuItem_RevertSettings.Click += (_, __) =>
            {
                // Reverting deletes the selected rows from the grid view.
                control.BenutzereinstellungenGridView.DeleteSelectedRows();
            };

            control.MenuItem_SaveOfficeDefault.AddCommand(model.BüroStandardSpeichern, _ => GetSelectedData());

            notify.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.DataSource))
                {
                    var gridControl = GridControl;
                    // DataMember is set before DataSource so that the grid binds the
                    // "Benutzereinstellungen" table of the new source.
                    gridControl.DataMember = "Benutzereinstellungen";
                    gridControl.DataSource = ViewModel.DataSource;
                }
            };
        }

        protected void AddSettingItems(ISettingItemProvider provider)
        {
            // The grid layout is registered under a fixed identifier.
            provider.Add(control.GridControl, "495A6064-8604-45CF-9DD6-F51DD422CDA3");
        }

        /// <summary>
        /// Applies the designer resources stored for this type to the view.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBBenutzereinstellungen));
            this.Name = "GBBenutzereinstellungen";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
    }
}
