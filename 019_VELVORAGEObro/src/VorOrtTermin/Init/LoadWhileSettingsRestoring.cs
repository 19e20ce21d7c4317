/*
 * Makes the view model load its data when the form's settings controller raises Restoring, but
 * only until LoadCommand runs for the first time. Once the handle exists, it subscribes to
 * Restoring. The first Executing of LoadCommand, whatever starts it, removes both that
 * subscription and its own handler, so later restores trigger no loads from here.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.VorOrtTermin.BL;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.Init;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Lizenz;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class LoadWhileSettingsRestoring
    {
        private readonly Windows.Forms.LadungenForm form;
        private readonly LadungenViewModel viewModel;

        public LoadWhileSettingsRestoring(Windows.Forms.LadungenForm form,LadungenViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.form = form;

            form.HandleCreated += Form_HandleCreated;
            // Subscribed in the constructor, so even a load that starts before the handle exists
            // cancels the later Restoring registration.
            viewModel.LoadCommand.Executing += LoadCommand_Executing;
        }

        private void Form_HandleCreated(object sender,EventArgs e)
        {
            form.HandleCreated -= Form_HandleCreated;
            RegisterLoadForSettingsRestoring();
        }

        private void LoadCommand_Executing(object sender,CancelEventArgs e)
        {
            // Unsubscribing from Executing first means this teardown happens once, regardless of
            // which caller starts the load.
            viewModel.LoadCommand.Executing -= LoadCommand_Executing;
            UnRegisterLoadForSettingsRestoring();
        }

        private void RegisterLoadForSettingsRestoring()
        {
            // Relies on form.SettingsController being set already; LadungenSettingsInit assigns it
            // in its constructor.
            form.SettingsController.Restoring += SettingsController_Restoring;
        }

        private void UnRegisterLoadForSettingsRestoring() {
            form.SettingsController.Restoring -= SettingsController_Restoring;
        }

        private void SettingsController_Restoring(object sender,CancelEventArgs e)
        {
            viewModel.LoadCommand.Execute(null);
        }
    }
}
