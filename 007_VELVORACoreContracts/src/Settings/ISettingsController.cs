/*
 * Declares settings restore and save over an ISettingsStore and an item provider, with cancellable
 * Restoring and Saving events, AutoSave, and reset to defaults.
 */
using System;
using System.ComponentModel;

namespace VELVORA.Core.Contracts.Settings
{
    public interface ISettingsController
    {
        bool IsRestoring { get; }
        ISettingItemProvider SettingItemProvider { get; }
        bool AutoSave { get; set; }
        ISettingsStore  Store { get; }

        event EventHandler Restored;
        event CancelEventHandler Restoring;
        event EventHandler CreatingDefaultSettings;
        event EventHandler Saved;
        event CancelEventHandler Saving;

        bool ExistData();
        /// <summary>
        /// Restore takes an optional filter over (string, item) pairs, null by default, and
        /// createDefaultSettings, which defaults to true; the overload below restores one named
        /// item.
        /// </summary>
        bool Restore(Func<(string, ISettingsItem), bool> filter = null, bool createDefaultSettings = true);
        void Restore(string name, ISettingsItem item);
        void MakePersistent();
        void Save();
        void Save(string name, ISettingsItem item);
        void Write();
        void Read();
        void ResetToDefaultSettings();
    }

}
