/*
 * Connects a control to the settings system by holding or creating a SettingsControllerManager and
 * feeding the controller's item provider. Once the control sits on a form, a FormSettingsItem for
 * that form is added under FormSettingsGuid. When the control's handle is created, QueryItems
 * subscribers are asked once to add their items. The HandleCreated handler detaches on its first
 * call. The ParentChanged handler stays attached, moving up to the topmost ancestor, until a form
 * is found.
 */
namespace VELVORA.GEObüro.Forms.Settings;

using System;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Settings;
using Core.Forms.Settings;

public class SettingsControlManager : ISettingsControllerProvider
{
    private readonly SettingsControllerManager settingsControllerManager;
    private readonly Func<bool> createOwnSettingsController;
    private readonly Control control;

    /// <summary>
    /// createOwnSettingsController goes to the internally created manager and also decides whether
    /// the form item is skipped. formSettingsGuid is the key the form item is registered under.
    /// </summary>
    public SettingsControlManager(Control control, SettingsControllerManager? settingsControllerManager = null, string formSettingsGuid="2F50EFC5-84C1-4006-AA95-7237D55471D8", Func<bool>? createOwnSettingsController = null)
    {
        this.control = control;
        this.settingsControllerManager = settingsControllerManager ?? CreateSettingsControllerMamanger(control,createOwnSettingsController);
        FormSettingsGuid = formSettingsGuid;
        this.createOwnSettingsController = createOwnSettingsController;
        this.control.ParentChanged += Control_ParentChanged_AddedToForm;
        this.control.HandleCreated += Control_HandleCreated_QueryItems;
    }

    private void Control_ParentChanged_AddedToForm(object? sender, EventArgs e)
    {
        // When the event comes from an ancestor, that ancestor drops the handler. Below, the
        // handler is re-attached to the current topmost ancestor if needed.
        if (sender is Control source && source != control)
        {
            source.ParentChanged -= Control_ParentChanged_AddedToForm;
        }

        // The control is not on a form yet, so the handler moves to the topmost ancestor and fires
        // again when that container is itself parented. Removing before adding keeps a single
        // subscription.
        if (control.FindForm() == null)
        {
            var top = control;
            while (top.Parent != null)
            {
                top = top.Parent;
            }

            if (top != control)
            {
                top.ParentChanged -= Control_ParentChanged_AddedToForm;
                top.ParentChanged += Control_ParentChanged_AddedToForm;
            }

            return;
        }

        control.ParentChanged -= Control_ParentChanged_AddedToForm;
        // Once the control is on a form, its own subscription is dropped and the form item is
        // added to the provider.
        AddFormSettingsTo(SettingsController.SettingItemProvider);
    }

    private static SettingsControllerManager CreateSettingsControllerMamanger(Control control,Func<bool>? createOwnSettingsController)
    {
        return new SettingsControllerManager(control, null, null, createOwnSettingsController);
    }

    private void Control_HandleCreated_QueryItems(object? sender, EventArgs e)
    {
        control.HandleCreated -= Control_HandleCreated_QueryItems;
        // Subscribers receive the SettingItemProvider of whichever controller SettingsController
        // resolves at handle-creation time.
        QueryItems?.Invoke(SettingsController.SettingItemProvider);
    }

    #region ISettingsControllerProvider Members

    public bool ActiveFormSettings { get; set; } = true;

    public event Action<ISettingItemProvider>? QueryItems;

    public string FormSettingsGuid { get; }

    public ISettingsController SettingsController => settingsControllerManager.SettingsController;

    #endregion

    private void AddFormSettingsTo(ISettingItemProvider settingItemProvider)
    {
        if (!ActiveFormSettings)
        {
            return;
        }

        var f = control.FindForm();
        if (!ExistForm(f))
        {
            return;
        }

        // IsControlOnTabPage ignores the form and returns only the result of
        // createOwnSettingsController, or false when none was given. When it returns true, no form
        // item is added.
        if (IsControlOnTabPage(f))
        {
            return;
        }

        var settingsFormItem = new FormSettingsItem(f!);
        settingItemProvider.AddSettingItem(FormSettingsGuid, settingsFormItem);
    }

    private bool IsControlOnTabPage(Form form)
    {
        return createOwnSettingsController?.Invoke() ?? false;
    }

    private bool ExistForm(Form? form)
    {
        return form != null;
    }
}
