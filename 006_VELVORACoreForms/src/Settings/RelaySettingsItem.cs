/*
 * Adapts three delegates to ISettingsItem, so a settings entry can be defined inline without its
 * own class. A null delegate does not throw: restore becomes a no-op, save returns null and
 * canSave counts as true.
 */
using VELVORA.Core.Contracts.Settings;
using System;

namespace VELVORA.Core.Forms.Settings
{
    public class RelaySettingsItem : ISettingsItem
    {
        private readonly Func<object> save;
        private readonly Action<object> restore;
        private readonly Func<bool> canSave;

        public RelaySettingsItem(string name, string control,
            Action<object> restore,
            Func<object> save,
            Func<bool> canSave)
        {
            this.canSave = canSave;
            this.restore = restore;
            this.save = save;

            Name = name;
            Control = control;
        }
        public string Name { get; }

        public string Control { get; }

        public object Tag { get; set; }

        public bool CanSaveSettings()
        {
            // For example, with canSave null this returns true, while a delegate returning false
            // blocks saving.
            return canSave?.Invoke() ?? true;
        }

        public void RestoreSettings(object data)
        {
            restore?.Invoke(data);
        }

        public object SaveSettings()
        {
            return save?.Invoke();
        }
    }
}
