/*
 * Declares settings-item generation: all items in a string-keyed dictionary, one item by name, and
 * an ExceptControls list.
 */
using System.Collections;
using System.Collections.Generic;

namespace VELVORA.Core.Contracts.Settings
{
    public interface ISettingItemGenerator
    {
        ArrayList ExceptControls { get; }
        ISettingsItem GetSettingsItem(string name);
        IDictionary<string, ISettingsItem> Generate();
    }
}
