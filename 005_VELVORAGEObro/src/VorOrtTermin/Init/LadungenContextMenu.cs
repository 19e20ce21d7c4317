/*
 * Adds the Ladungen grid's context menu once the form's window handle exists: row-header, standard
 * and address entries, where the address entries reload data through the view model's load
 * command.
 */
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using System;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class LadungenContextMenu
    {
        private readonly Windows.Forms.LadungenForm form;
        private readonly VorOrtTermin.Forms.LadungenControl control;
        private readonly LadungenViewModel viewModel;

        public LadungenContextMenu(Windows.Forms.LadungenForm form, VorOrtTermin.Forms.LadungenControl control, LadungenViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.control = control;
            this.form = form;
            form.HandleCreated += Form_HandleCreated;
        }

        private void Form_HandleCreated(object sender, EventArgs e)
        {

            // Removing the handler first means the menu is registered only once, even if the
            // handle is created again later.
            form.HandleCreated -= Form_HandleCreated;
            RegisterContextMenu();
        }

        private void RegisterContextMenu()
        {
            control.GridControl.CreateOrGetContextMenu()
                .AddRowHeaderMonitor()
                .AddStandard(control.GridControl, control.AutoGridColumnInitializer.AutoGridColumnManager)
                .AddAdresse(control.GridView, form, () => viewModel.DataSource, LoadData);

        }

        private void LoadData()
        {
            viewModel.LoadCommand.Execute();
        }
    }
}
