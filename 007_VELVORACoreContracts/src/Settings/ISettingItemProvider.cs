/*
 * Declares a store of settings items keyed by a guid string, with add, exist, get, remove and
 * clear, plus its generator and an enumeration of all entries as tuples.
 */
using System.Collections.Generic;

namespace VELVORA.Core.Contracts.Settings
{
    public interface ISettingItemProvider
    {
        ISettingItemGenerator SettingItemGenerator { get; }
        void Remove(string guid);
        bool Exist(string guid);
        void AddSettingItem(string guid, ISettingsItem settingsItem);
        ISettingsItem GetSettingItem(string guid);
        IEnumerable<(string, ISettingsItem)> GetItems();
        void ClearSettingItems();
    }
}
