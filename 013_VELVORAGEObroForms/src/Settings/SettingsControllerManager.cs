/*
 * Resolves the ISettingsController for a control. Unless createOwnSettingsController returns true,
 * it returns the controller of the control's current form, if that form implements
 * ISettingsControllerProvider, and asks again on every access. Otherwise it creates one controller
 * from the store that createStore yields, by default the form's DetailSettingsStore, and caches
 * it. If no store is available, null is returned and creation is tried again on the next access.
 */
namespace VELVORA.GEObüro.Forms.Settings;

using System;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Settings;
using Core.Contracts;
using Core.Forms;
using Core.Forms.Settings;
using Core.Forms.Views;

/// <summary>
/// erzeugt den Einstellungs-Store und den SettingsController, falls nicht bereits vorhanden
/// </summary>
public class SettingsControllerManager
{
    private readonly Control control;
    private readonly ISettingItemGenerator settingItemGenerator;
    private readonly Func<ISettingsStore?> createStore;
    private ISettingsController? settingsController;
    private readonly Func<bool> createOwnSettingsController;

    /// <summary>
    /// settingItemGenerator may be null; it is passed unchanged to the created SettingsController.
    /// </summary>
    public SettingsControllerManager(Control control, ISettingItemGenerator? settingItemGenerator=null, Func<ISettingsStore?>? createStore = null, Func<bool>? createOwnSettingsController = null)
    {
        this.createOwnSettingsController = createOwnSettingsController;
        this.createStore = createStore ?? GetStoreFromForm;
        this.settingItemGenerator = settingItemGenerator;
        this.control = control;
    }

    public ISettingsController? SettingsController => GetSettingsController();

    private IDetailSettingsStoreProvider? GetStoreSettingsForm()
    {
        return GetForm() as IDetailSettingsStoreProvider;
    }

    private Form? GetForm()
    {
        return control.FindForm();
    }

    private ISettingsControllerProvider? GetSettingsControllerProvider()
    {
        return GetForm() as ISettingsControllerProvider;
    }

    private ISettingsStore? GetStoreFromForm()
    {
        return GetStoreSettingsForm()?.DetailSettingsStore;
    }

    private ISettingsController? GetSettingsControllerFromForm()
    {
        return GetSettingsControllerProvider()?.SettingsController;
    }

    private ISettingsController? GetSettingsController()
    {
        // A null delegate and a false result both select the form's controller.
        if (createOwnSettingsController?.Invoke() != true)
        {
            return GetSettingsControllerFromForm();
        }

        // Only a non-null controller is cached. After that, later changes to the form or store are
        // not picked up.
        return settingsController ?? (settingsController = CreateSettingsController());
    }

    private ISettingsController? CreateSettingsController()
    {
        var store = createStore();
        if (store == null)
        {
            return null;
        }

        var items = settingItemGenerator;
        var defaultStore = store;
        // The lazily created user communicator is bound to the control.
        var userCommunicator = CoreFactory.CreateUserCommunicatorLazy(control);
        return new SettingsController(items, defaultStore, WaitView.WaitController, null, userCommunicator);
    }
}
