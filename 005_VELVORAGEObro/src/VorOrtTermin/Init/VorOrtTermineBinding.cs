/*
 * Wires the Grenztermine control to its view model: the Von/Bis editors, the grid's context menu
 * and the Ladungen window's lifecycle. The constructor only stores its arguments. The owner has to
 * call InitDataBinding after the control is on a FormDetail, because the context menu casts
 * FindForm() to that type. Opening Ladungen disables the UI. When the owned window's handle is
 * destroyed, the UI comes back, the data is refreshed and the earlier current row is expanded
 * again.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.VorOrtTermin.Contracts;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class VorOrtTermineBinding
    {
        private GrenztermineControl control;
        private GrenztermineViewModel viewModel;
        private readonly GridViewPolicyInitializer gridViewPolicyInitializer;
        private readonly Action onRefreshData;
        private readonly Action<bool> onEnableUI;

        public VorOrtTermineBinding(GrenztermineControl control, GrenztermineViewModel viewModel, GridViewPolicyInitializer gridViewPolicyInitializer, Action onRefreshData, Action<bool> onEnableUI)
        {
            this.gridViewPolicyInitializer = gridViewPolicyInitializer;
            this.onRefreshData = onRefreshData;
            this.onEnableUI = onEnableUI;
            this.control = control;
            this.viewModel = viewModel;
        }

        public void InitDataBinding(INotifyPropertyChanged notify)
        {
            RegisterContextMenu();
            var binder = new ControlDataBinder(notify, "EditValue");
            binder.BindTo(control.Von, "Von", "EditValue");
            binder.BindTo(control.Bis, "Bis", "EditValue");

            // The UI goes off before the command runs and is turned back on only in
            // OnFormDestroyed.
            viewModel.OpenLadungenCommand.Executing += (_, __) => { onEnableUI.Invoke(false); };
            viewModel.OpenLadungenCommand.Executed += OnRegisterForCloseLadungenForm;
            viewModel.SchließeVorgängeCommand.Executed += (_, __) => onRefreshData.Invoke();
            notify.PropertyChanged += (_, e) => ExecuteBindingFor(e.PropertyName);
        }

        private void OnRegisterForCloseLadungenForm(object sender, EventArgs e)
        {
            // After the command has run, the form at index 0 of the control's form's owned forms
            // is treated as the Ladungen window.
            control.FindForm().OwnedForms[0].HandleDestroyed += OnFormDestroyed;
        }

        private void OnFormDestroyed(object sender, EventArgs e)
        {
            onEnableUI.Invoke(true);
            // The ID is captured before onRefreshData runs, so the row that was current when the
            // window closed is the one located and expanded after the reload.
            var id = viewModel.CurrentRow.ID;
            onRefreshData.Invoke();
            var handle = control.GridViewMain.LocateByValue(nameof(IGrenztermineItem.ID), id);
            control.GridViewMain.ExpandMasterRow(handle);
            control.FindForm().Activate();
        }

        private void RegisterContextMenu()
        {
            var form = (FormDetail)control.FindForm();
            var gridView = control.GridViewMain;
            // Opening Ladungen is offered only for a current row whose ID is above zero. With a
            // null CurrentRow, null > 0 evaluates to false.
            control.GridControl.CreateOrGetContextMenu()
                .AddRowHeaderMonitor()
                .AddStandard(control.GridControl, control.AutoGridColumnInitializer.AutoGridColumnManager)
                .AddVorOrtTermine(gridView, () => viewModel.DataSource, () => true, o => viewModel.SchließeVorgängeCommand.Execute(o),
                () => viewModel.CurrentRow?.ID > 0, _ => viewModel.OpenLadungenCommand.Execute(form))
                .AddAufträge(gridView, form, () => viewModel.DataSource, onRefreshData);
        }

        private void ExecuteBindingFor(string propertyName)
        {
        }
    }
}
