/*
 * Adds settings commands to a WinForms menu. Restore reads stored data and then applies it, save
 * captures current state and then writes it, and reset restores the defaults and turns auto-save
 * on. A toggle mirrors the controller's AutoSave flag. Each time a context menu or menu item pops
 * up, the toggle is resynced and reset and restore are enabled only when stored data exists.
 */
using VELVORA.Core.Contracts;
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Settings;

public class SettingsContextMenuInitializer
{
    private Contracts.Settings.ISettingsController settingsController;

    private Lazy<SerializationBinder> binder;
    private MenuItem itemAutoSave;
    private MenuItem menuItemRestore;
    private MenuItem menuItemReset;
    private readonly Lazy<IUserCommunicator> userCommunicator;

    private string FileName => this.settingsController.Store.Name + "." + Application.ProductVersion + ".settings";

    private SerializationBinder Binder => this.binder.Value;
    private IUserCommunicator User => this.userCommunicator.Value;

    public SettingsContextMenuInitializer(Menu menu, Contracts.Settings.ISettingsController settingsController, Lazy<IUserCommunicator> user, Lazy<SerializationBinder> binder)
    {
        this.binder = binder;
        this.settingsController = settingsController;
        this.userCommunicator = user;

        this.menuItemRestore = menu.MenuItems.Add("Wiederherstellen", (s, e) =>
        {
            // Read runs before Restore so that the freshly read data is the data that gets
            // applied.
            settingsController.Read();
            settingsController.Restore(null, true);
        });

        menu.MenuItems.Add("Speichern", (s, e) =>
        {
            // Save runs before Write, so the write sees the settings just captured.
            settingsController.Save();
            settingsController.Write();
        });

        this.menuItemReset = menu.MenuItems.Add("Zurücksetzen", (s, e) =>
        {
            settingsController.ResetToDefaultSettings();
            // Reset also turns auto-save on, and the check mark catches up the next time the menu
            // pops up.
            this.settingsController.AutoSave = true;
        });

        menu.MenuItems.Add("-");
        this.itemAutoSave = menu.MenuItems.Add("Automatisch speichern");
        this.itemAutoSave.Click += (s, e) =>
         {
             // The check mark is flipped locally first, and its new state is then pushed to the
             // controller.
             this.itemAutoSave.Checked = !this.itemAutoSave.Checked;
             this.settingsController.AutoSave = this.itemAutoSave.Checked;
         };

        // Update CheckItem of auto save when the menu opens,
        // because the settings controller might restore the setting of the last save
        // and we want to prevent inconsistence display of checking item.
        if (menu is ContextMenu contextMenu)
        {
            // Menus that are neither a ContextMenu nor a MenuItem get no popup handler, so their
            // auto-save check is set only once here and their reset and restore items are never
            // disabled.
            contextMenu.Popup += SettingsContextMenuInitializer_Popup;
        }
        else if (menu is MenuItem menuItem)
        {
            menuItem.Popup += SettingsContextMenuInitializer_Popup;
        }

        this.SetAutoSaveCheckState();
    }

    private void SettingsContextMenuInitializer_Popup(object? sender, EventArgs e)
    {
        this.SetAutoSaveCheckState();
        // Reset and restore are both disabled when the controller reports no stored data.
        this.menuItemReset.Enabled = this.menuItemRestore.Enabled = this.settingsController.ExistData();
    }

    private void SetAutoSaveCheckState()
    {
        this.itemAutoSave.Checked = this.settingsController.AutoSave;
    }
}
