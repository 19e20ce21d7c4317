/*
 * Restores a control's stored settings once its load command has first run, and saves and writes
 * them again whenever the settings store reports a save. The constructor waits for the control's
 * form to load, then subscribes to the load command's Executed event. That subscription fires once
 * and calls RestoreAndSubscribeForSave. With a settings controller from the provider, the manager
 * reads and restores items and may subscribe to the form's store. Without one, it restores through
 * the form's own controller. Form-level items are skipped on every path.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Settings;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Forms.Settings
{
    public class SettingsRestoreAndSaveManager
    {
        private readonly ISettingsControllerProvider settingsControllerProvider;
        private readonly Control control;
        private readonly IDefaultCommand loadCommand;

        /// <summary>
        /// A null provider gives a null controller, which selects the path that uses only the
        /// form's own controller.
        /// </summary>
        private ISettingsController SettingsController => settingsControllerProvider?.SettingsController;
        /// <summary>
        /// The key of the form-level entry that IsNotFormSettings skips.
        /// </summary>
        private string FormSettingsGuid { get; }

        public SettingsRestoreAndSaveManager(ISettingsControllerProvider settingsControllerProvider, XtraUserControl control, IDefaultCommand loadCommand, string formSettingsGuid = "2F50EFC5-84C1-4006-AA95-7237D55471D8")
        {
            this.loadCommand = loadCommand;
            this.control = control;
            this.settingsControllerProvider = settingsControllerProvider;
            this.FormSettingsGuid = formSettingsGuid;
            // The restore work is put off until the control's form has loaded.
            var formLoadEventGuard = new FormLoadEventGuard(control);
            formLoadEventGuard.Load += (_, __) => SetSettingsAfterLoad();
        }

        private void SetSettingsAfterLoad()
        {
            // Removing the handler before adding it keeps at most one subscription, even if Load
            // fires more than once.
            loadCommand.Executed -= LoadCommand_Executed;
            loadCommand.Executed += LoadCommand_Executed;
        }

        private void LoadCommand_Executed(object sender, EventArgs e)
        {
            // Unsubscribes first, so the restore runs only on the first execution of the load
            // command after each Load.
            loadCommand.Executed -= LoadCommand_Executed;

            this.RestoreAndSubscribeForSave();
        }

        public void RestoreAndSubscribeForSave()
        {
            // Nothing happens unless the control sits on a StoreSettingsForm.
            if (control.FindForm() is StoreSettingsForm form)
            {
                if (SettingsController != null)
                {
                    RestoreFromSettingsControllerRestoreAndSubscribeStored(form);
                }
                else
                {
                    RestoreItemsWithoutForm(form);
                }
            }
        }

        private void RestoreItemsWithoutForm(StoreSettingsForm form)
        {
            // If the form has no controller or item provider, the loop runs over an empty sequence
            // and nothing is restored. ToList takes a snapshot of the items before any Restore
            // call runs.
            var settingsItemProvider = form.SettingsController?.SettingItemProvider;

            foreach (var item in settingsItemProvider?.GetItems().ToList() ?? Enumerable.Empty<(string Key, ISettingsItem Item)>())
            {
                if (IsNotFormSettings(item))
                {
                    form.SettingsController.Restore(item.Key, item.Item);
                }
            }
        }

        /// <summary>
        /// True for every item except FormSettingsItem instances and the item stored under
        /// FormSettingsGuid. A matching key alone is enough to skip an item.
        /// </summary>
        private bool IsNotFormSettings((string Key, ISettingsItem Item) item) => !(item.Item is FormSettingsItem || item.Key == FormSettingsGuid);

        public void RestoreFromSettingsController(ISettingsControllerProvider settingsControllerProvider)
        {
            // The restore below uses this manager's own controller, not the one passed in. The
            // passed provider only serves to detect the case where both controllers match, in
            // which case nothing happens.
            if (SettingsControllerComparer.IsEqual(settingsControllerProvider, this.SettingsController))
            {
                return;
            }

            RestoreSettingsUsingSettingsController();
        }

        private void RestoreFromSettingsControllerRestoreAndSubscribeStored(ISettingsControllerProvider settingsControllerProvider)
        {
            // The restore always runs. The Saved subscription is added only when the form's
            // controller differs from this manager's, and removing before adding prevents a double
            // subscription.
            RestoreSettingsUsingSettingsController();

            if (SettingsControllerComparer.IsEqual(settingsControllerProvider, this.SettingsController))
            {
                return;
            }

            settingsControllerProvider.SettingsController.Store.Saved -= Store_Saved_SaveAndWriteSettings;
            settingsControllerProvider.SettingsController.Store.Saved += Store_Saved_SaveAndWriteSettings;
        }

        private void Store_Saved_SaveAndWriteSettings(object sender, EventArgs e)
        {
            // Each save of the form's store saves this manager's controller and then writes it.
            SettingsController.Save();
            var settingsController = SettingsController;
            settingsController.Write();
        }

        protected void RestoreSettingsUsingSettingsController()
        {
            var settingsController = SettingsController;

            // Read runs before Restore, so the restore works from the stored data that was just
            // read; only non-form items are restored.
            settingsController.Read();
            settingsController.Restore(IsNotFormSettings, true);
        }
    }
}
