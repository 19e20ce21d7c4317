/*
 * Sets up the Ladungen form's settings, makes each settings restore start a data load until the
 * first load begins, and refuses closing while printing. The settings controller is created in the
 * LadungenSettingsInit constructor and placed on the form. The HandleCreated handlers here read it
 * through form.SettingsController, so LadungenSettingsInit has to be constructed before the form's
 * handle is created.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class LadungenSettingsInit
    {
        private readonly LadungenForm form;
        private readonly LadungenControl control;

        public LadungenSettingsInit(LadungenForm form, LadungenControl control, IDbConnector dbConnector, IGEObüroParameter parameter)
        {
            this.form = form;
            this.control = control;
            form.HandleCreated += Form_HandleCreated;
            // The identifier, the database connector and the user ID go to
            // FormSettingsInitializer. The controller it builds is stored right away, because
            // InitSettings and LoadWhileSettingsRestoring both read it when the handle appears.
            var settingsController = new FormSettingsInitializer(form, "04B97284-9AA6-4E8F-8F0A-F177B731AEA0", dbConnector, parameter.UserID);
            form.SettingsController = settingsController.SettingsController;
        }

        private void Form_HandleCreated(object sender, EventArgs e)
        {
            form.HandleCreated -= Form_HandleCreated;
            InitSettings();
        }

        private void InitSettings()
        {
            control.GridControl.Name = "Tabelle Schriftverkehr Vor-Ort-Termin";
            var manager = form.SettingsController.SettingItemProvider;
            // The bar-and-grid item returned by Add is handed, with an XML file name, to
            // PredefinedBarsettingsInitializer. That initializer and the layout item are not kept.
            _ = new PredefinedBarsettingsInitializer(manager.Add(control.Bar, control.GridControl, "AF4AE840-49D7-4DAF-8F0D-6E3F8A399482"), "AnsichtenfürTabelleSchriftverkehrVor-Ort-Termin.xml");
            _ = manager.Add(control.LayoutControl, "85C6A92C-0A5C-476F-B136-30D783BC9075", "Layout Schriftverkehr Vor-Ort-Termin");
        }
    }

    public class LoadWhileSettingsRestoring
    {
        private readonly Windows.Forms.LadungenForm form;
        private readonly LadungenViewModel viewModel;

        public LoadWhileSettingsRestoring(Windows.Forms.LadungenForm form, LadungenViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.form = form;
            form.HandleCreated += Form_HandleCreated;
            viewModel.LoadCommand.Executing += LoadCommand_Executing;
        }

        private void Form_HandleCreated(object sender, EventArgs e)
        {
            form.HandleCreated -= Form_HandleCreated;
            RegisterLoadForSettingsRestoring();
        }

        private void LoadCommand_Executing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Detaching on the first Executing, whatever started the load, means later restores no
            // longer reload. A load started by a restore counts as that first load too.
            viewModel.LoadCommand.Executing -= LoadCommand_Executing;
            UnRegisterLoadForSettingsRestoring();
        }

        private void RegisterLoadForSettingsRestoring()
        {
            form.SettingsController.Restoring += SettingsController_Restoring; ;
        }

        private void UnRegisterLoadForSettingsRestoring()
        {
            form.SettingsController.Restoring -= SettingsController_Restoring;
        }

        private void SettingsController_Restoring(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The restore's CancelEventArgs is left untouched, so loading never cancels the
            // restore.
            viewModel.LoadCommand.Execute();
        }
    }

    public class PreventFormCloseWhileProcessingDocument
    {
        public PreventFormCloseWhileProcessingDocument(Windows.Forms.LadungenForm form, LadungenViewModel viewModel)
        {
            form.FormClosing += (_, e) =>
            {
                // Cancel follows ProcessinPrinting on every close attempt, so closing is refused
                // for as long as printing runs.
                e.Cancel = viewModel.ProcessinPrinting;
            };
        }
    }
}
