/*
 * Attaches a context menu to the Ladungen grid once the form's window handle exists. The menu gets
 * a row-header monitor and an address entry. That entry reads the view model's current data source
 * and reloads through its LoadCommand.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class LadungenContextMenu
    {
        private readonly LadungenForm form;
        private readonly LadungenControl control;
        private readonly LadungenViewModel viewModel;

        public LadungenContextMenu(LadungenForm form,LadungenControl control,LadungenViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.control = control;
            this.form = form;
            form.HandleCreated += Form_HandleCreated;
        }

        private void Form_HandleCreated(object sender,EventArgs e) {
            // Unsubscribing first makes the menu registration run only once, even if the handle is
            // created again.
            form.HandleCreated -= Form_HandleCreated;
            RegisterContextMenu();
        }

        private void RegisterContextMenu() {
            ContextMenu contextMenu = new ContextMenu();
            control.GridControl.ContextMenu = contextMenu;
            // LoadData is passed as the reload callback, so the address action refreshes the grid
            // through the view model instead of touching the grid directly.
            GridContextMenuExtensions.AddRowHeaderMonitor(contextMenu)
                .AddAdresse(control.GridView,form,() => viewModel.DataSource,LoadData);
        }

        private void LoadData() {
            viewModel.LoadCommand.Execute(null);
        }

    }
}
