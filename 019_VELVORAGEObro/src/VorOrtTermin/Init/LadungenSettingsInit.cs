/*
 * Sets up persisted user settings for the Ladungen form. The constructor creates a
 * FormSettingsInitializer from a fixed identifier, the database connector and the current user's
 * ID, and stores its SettingsController on the form immediately. Once the handle exists, it
 * registers the grid (with its bar and a predefined views file) and the layout control as setting
 * items.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class LadungenSettingsInit
    {
        private readonly Windows.Forms.LadungenForm form;
        private readonly VorOrtTermin.Forms.LadungenControl control;

        public LadungenSettingsInit(Windows.Forms.LadungenForm form,VorOrtTermin.Forms.LadungenControl control,IDbConnector dbConnector,IGEObüroParameter parameter)
        {
            this.form = form;
            this.control = control;
            form.HandleCreated += Form_HandleCreated;

            // This runs in the constructor rather than on HandleCreated because
            // LoadWhileSettingsRestoring reads form.SettingsController in its own HandleCreated
            // handler. The controller must already be assigned by then.
            FormSettingsInitializer settingsInitializer = new FormSettingsInitializer(form,"04B97284-9AA6-4E8F-8F0A-F177B731AEA0",dbConnector,parameter.UserID);
            form.SettingsController = settingsInitializer.SettingsController;
        }

        private void Form_HandleCreated(object sender,EventArgs e) {
            form.HandleCreated -= Form_HandleCreated;
            InitSettings();
        }

        private void InitSettings() {
            // The grid gets this Name before it is added as a setting item below.
            control.GridControl.Name = "Tabelle Schriftverkehr Vor-Ort-Termin";
            PredefinedBarsettingsInitializer barSettingsInitializer = new PredefinedBarsettingsInitializer(form.SettingsController.SettingItemProvider.
                Add(control.Bar,control.GridControl,"AF4AE840-49D7-4DAF-8F0D-6E3F8A399482"),"AnsichtenfürTabelleSchriftverkehrVor-Ort-Termin.xml");
            // The layout control is registered under its own identifier and caption, separately
            // from the grid's view settings.
            form.SettingsController.SettingItemProvider.Add(control.LayoutControl,"85C6A92C-0A5C-476F-B136-30D783BC9075","Layout Schriftverkehr Vor-Ort-Termin");
        }

    }
}
