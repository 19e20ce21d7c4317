/*
 * Holds settings items registered under guid keys and can merge in items that a generator produces
 * on demand. Registered items are enumerated first and take precedence on lookup. Generator items
 * are produced afresh on each GetItems or GetSettingItem call and are never stored, so Remove and
 * ClearSettingItems affect only registered items.
 */
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.Core.Forms.Settings;

public class SettingItemProvider : Contracts.Settings.ISettingItemProvider
{
    public Contracts.Settings.ISettingItemGenerator? SettingItemGenerator { get; }
    private IDictionary<string, Contracts.Settings.ISettingsItem> dict = new Dictionary<string, Contracts.Settings.ISettingsItem>();

    public SettingItemProvider(Contracts.Settings.ISettingItemGenerator? settingItemGenerator = null)
    {
        this.SettingItemGenerator = settingItemGenerator;
    }

    public void AddSettingItem(string guid, Contracts.Settings.ISettingsItem settingsItem)
    {
        // Registering an existing guid replaces the earlier item instead of throwing.
        if (this.Exist(guid))
        {
            this.dict[guid] = settingsItem;

            return;
        }

        this.dict.Add(guid, settingsItem);
    }

    public void Remove(string guid)
    {
        this.dict.Remove(guid);
    }

    public bool Exist(string guid)
    {
        return this.dict.ContainsKey(guid);
    }

    public IEnumerable<(string, Contracts.Settings.ISettingsItem)> GetItems()
    {
        foreach (var item in this.dict)
        {
            yield return (item.Key, item.Value);
        }

        // Generated items are not checked against registered keys, so a guid present in both is
        // yielded twice.
        var items = this.GetItemsFromGenerator();
        foreach (var item in items)
        {
            yield return (item.Item1, item.Item2) ;
        }
    }

    private IEnumerable<(string, Contracts.Settings.ISettingsItem)> GetItemsFromGenerator()
    {
        if (this.SettingItemGenerator == null)
        {
            yield break;
        }

        // A null result from Generate is treated as an empty sequence.
        var generatedItems = this.SettingItemGenerator.Generate();
        if (generatedItems == null)
        {
            yield break;
        }

        foreach (var item in generatedItems)
        {
            yield return (item.Key, item.Value) ;
        }
    }

    public Contracts.Settings.ISettingsItem? GetSettingItem(string guid)
    {
        if (this.dict.TryGetValue(guid, out Contracts.Settings.ISettingsItem? item))
        {
            return item;
        }

        // When the guid is not registered, the first generated item with that key is returned, or
        // null if there is none.
        var items = this.GetItemsFromGenerator().ToList();

        return items.Where(i => i.Item1 == guid).Select(i => i.Item2).FirstOrDefault();
    }

    public void ClearSettingItems()
    {
        this.dict.Clear();
    }
}
