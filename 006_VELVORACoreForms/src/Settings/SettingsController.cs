/*
 * Keeps the user settings of registered UI items in a name-to-container dictionary that sits
 * between the items and an ISettingsStore. Save pulls each item's data into the dictionary, and
 * Write converts the dictionary and hands it to the store. Read loads and converts store data, and
 * Restore pushes matching entries back into the items. On the first Restore, the items' current
 * state is captured as default settings, which ResetToDefaultSettings later reapplies. Event
 * handlers can cancel Restoring and Saving, and Save is ignored while a restore runs.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Extensions;
using static VELVORA.Core.LogWriter;

#endregion

namespace VELVORA.Core.Forms.Settings;

public class SettingsController : ISettingsController
{
    private static readonly global::NLog.Logger Logger = global::NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Current name-to-container map. Null means nothing has been loaded or saved yet, and Restore
    /// reloads from the store only while it is null.
    /// </summary>
    private IDictionary<string, ISettingsContainer> settingsDict;
    /// <summary>
    /// Snapshot of the items' state built by CreateDefaultSettings; it stays null until the first
    /// Restore that has createDefaultSettings set.
    /// </summary>
    private IDictionary<string, ISettingsContainer> defaultSettings;
    private readonly ISettingsContainerConverter converter;
    private readonly ISettingItemGenerator generator;
    private readonly ISettingItemProvider provider;
    private readonly ISettingsStore store;
    private readonly IWaitController waitController;
    /// <summary>
    /// The Lazy itself may be null. When it or its Value is null, errors during restore and save
    /// are rethrown instead of shown to the user.
    /// </summary>
    private readonly Lazy<IUserCommunicator> userCommunicator;

    private ISettingsContainerConverter Converter => converter;

    public ISettingItemProvider SettingItemProvider => provider;

    public ISettingsStore Store => store;
    public bool AutoSave { get => store.AutoSave; set => store.AutoSave = value; }

    /// <summary>
    /// Overloads without a generator pass null for it; those taking a plain communicator wrap it in
    /// a Lazy that returns it unchanged.
    /// </summary>
    public SettingsController(ISettingsStore store, IWaitController waitController,
        ISettingsContainerConverter converter = null, IUserCommunicator userCommunicator = null)
        : this(null, store, waitController, converter, new Lazy<IUserCommunicator>(() => userCommunicator))
    {
    }

    public SettingsController(ISettingsStore store, IWaitController waitController,
        ISettingsContainerConverter converter = null, Lazy<IUserCommunicator> userCommunicator = null)
        : this(null, store, waitController, converter, userCommunicator)
    {
    }

    public SettingsController(ISettingItemGenerator generator, ISettingsStore store, IWaitController waitController,
        ISettingsContainerConverter converter = null, IUserCommunicator userCommunicator = null)
        : this(generator, store, waitController, converter, new Lazy<IUserCommunicator>(() => userCommunicator))
    {
    }

    public SettingsController(ISettingItemGenerator generator, ISettingsStore store, IWaitController waitController,
        ISettingsContainerConverter converter = null, Lazy<IUserCommunicator> userCommunicator = null)
    {
        this.userCommunicator = userCommunicator;
        this.store = store;
        this.waitController = waitController;
        // Falls back to SettingsContainerConverter when no converter is given.
        this.converter = converter ?? new SettingsContainerConverter();
        this.generator = generator;

        provider = new SettingItemProvider(generator);
    }

    public bool ExistData()
    {
        return store.ExistData();
    }

    public void ResetToDefaultSettings()
    {
        Debug(Logger, this, (string)null, null, nameof(ResetToDefaultSettings));

        // bakeup aktuell or deleted settings
        Store.Save(null);

        // Assigning the snapshot makes Restore skip Read, so the defaults, not the stored data,
        // are applied to the items.
        settingsDict = defaultSettings;
        Restore(createDefaultSettings: true);

        // Cleared so that the next Restore reads the store again instead of reusing the defaults.
        settingsDict = null;
    }

    public void Read()
    {
        Debug(Logger, this, (string)null, null, nameof(Read));

        var o = store.Load();
        CreateSettingsDict(o);
    }

    private void CreateSettingsDict(object o)
    {
        Debug(Logger, this, (string)null, null, nameof(CreateSettingsDict));

        // A null store result leaves the dictionary null, which Restore treats as nothing to
        // apply.
        settingsDict = o != null ? Converter.ConvertFrom(o) : null;
        KorrigiereFormSettingsMitSuffixImNamen();
    }

    private void KorrigiereFormSettingsMitSuffixImNamen()
    {
        if (settingsDict == null)
        {
            return;
        }

        // ToArray copies the matches first, because removing from the dictionary while enumerating
        // it would throw.
        foreach (var item in settingsDict.Where(ExistFormMarker).ToArray())
        {
            settingsDict.Remove(item);
        }
    }

    private bool ExistFormMarker(KeyValuePair<string, ISettingsContainer> item)
    {
        var key = item.Key;
        // Only the part before the first dot is checked: for key "Main.Grid" the test gets "Main".
        // A key without a dot, or one starting with a dot, is checked whole.
        var index = key.IndexOf(".");
        if (index > 0)
        {
            key = key.Substring(0, index);
        }
        return FormName.ExistIndexMarker(key);
    }

    public void Write()
    {
        Debug(Logger, this, (string)null, null, nameof(Write));

        // A null dictionary is passed to the store as null.
        var o = settingsDict != null ? Converter.ConvertTo(settingsDict) : null;
        Store.Save(o);
    }

    public bool IsRestoring { get; private set; }

    public bool Restore(Func<(string, ISettingsItem), bool> filter = null, bool createDefaultSettings = true)
    {
        Debug(Logger, this, (string)null, null, nameof(Restore));

        // Defaults are captured before Read, so the snapshot reflects the items' state before any
        // stored settings are applied.
        if (createDefaultSettings && defaultSettings == null)
        {
            CreateDefaultSettings();
        }

        if (settingsDict == null) // load settings just if not already preset by e.g. reset default settings
        {
            Read();
        }

        try
        {
            // While this is true, Save returns at once, so changes raised by items during the
            // restore are not written back.
            IsRestoring = true;
            // A cancelled Restoring event or an empty dictionary skips restoring; Restored is
            // still raised and false is returned.
            if (OnRestoring() && settingsDict?.Count > 0)
            {
                return RestoreIntern(filter);
            }
        }
        finally
        {
            IsRestoring = false;
            OnRestored();
        }

        return false;
    }

    private void CreateDefaultSettings()
    {
        Debug(Logger, this, (string)null, null, nameof(CreateDefaultSettings));

        // Clearing first makes SaveIntern build a fresh dictionary holding only what the items
        // report now.
        settingsDict = null;
        // Handlers can set up the items' default state here, before it is captured.
        OnCreatingDefaultSettings();
        SaveIntern();

        defaultSettings = settingsDict;

        // reset
        var o = Store.RejectChanges();
        // The store's RejectChanges result, converted like loaded data, replaces the captured
        // snapshot as the working dictionary.
        CreateSettingsDict(o);
    }

    /// <summary>
    /// Returns true if at least one item was restored; the item list is copied with ToList before
    /// the loop.
    /// </summary>
    private bool RestoreIntern(Func<(string name, ISettingsItem item), bool> filter = null)
    {
        Debug(Logger, this, $"Filter={filter != null}", null, nameof(RestoreIntern));

        var restored = false;
        try
        {
            foreach (var item in provider.GetItems().ToList())
            {
                if (!IsAllowedToRestoring(filter, item))
                {
                    continue;
                }

                Restore(item.Item1, item.Item2);
                restored = true;
            }
        }
        catch (Exception ex)
        {
            // With a communicator, the first failure is shown and the remaining items are skipped;
            // the result still reports earlier successes.
            if (userCommunicator?.Value != null)
            {
                userCommunicator.Value.Error("Benutzereinstellungen wiederherstellen", "Die Benutzereinstellungen konnten nicht vollständig wiederhergestellt werden.", ex);
            }
            else
            {
                throw;
            }
        }

        return restored;
    }

    private static bool IsAllowedToRestoring(Func<(string name, ISettingsItem item), bool> filter, (string name, ISettingsItem item) item)
    {
        // With no filter, every item is restored.
        return filter == null || filter( item );
    }

    public void Restore(string name, ISettingsItem item)
    {
        Debug(Logger, this, $"{nameof(name)}={name}, {nameof(item)}={item}", null, nameof(Restore));

        // Items without a stored entry are left unchanged.
        if (settingsDict != null && settingsDict.TryGetValue(name, out var data))
        {
            try
            {
                item.RestoreSettings(data.Data);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

    public void Save()
    {
        Debug(Logger, this, (string)null, null, nameof(Save));

        if (IsRestoring)
        {
            return;
        }

        // Saved is raised even when SaveIntern throws, but not when Saving was cancelled.
        if (OnSaving())
        {
            try
            {
                SaveIntern();
            }
            finally
            {
                OnSaved();
            }
        }
    }

    private void SaveIntern()
    {
        Debug(Logger, this, (string)null, null, nameof(SaveIntern));

        // Each registered item is saved in turn; ToList copies the item list first.
        foreach (var item in provider.GetItems().ToList())
        {
            Save(item.Item1, item.Item2);
        }
    }

    public void Save(string identifier, ISettingsItem item)
    {
        // check setting item even if no data can be saved
        Debug(Logger, this, $"{nameof(identifier)}={identifier}, {nameof(item)}={item}", null, nameof(Save));

        try
        {
            // must be test first
            if (!item.CanSaveSettings())
            {
                // An item that cannot save returns before its entry is touched, so its previously
                // stored data is kept.
                return;
            }

            // preserve existing container in store, otherwise the store becomes convoluted.
            var container = Store.GetContainerBy(identifier);
            // The store's existing container for this identifier is reused and updated in place.
            container.Name = item.Name;
            container.Control = item.Control;

            var data = item.SaveSettings();
            container.Data = data;

            // Non-null data adds or replaces the entry, creating the dictionary on demand; null
            // data removes any existing entry.
            if (data != null)
            {
                if (settingsDict == null)
                {
                    settingsDict = new Dictionary<string, ISettingsContainer>();
                }

                settingsDict[identifier] = container;
            }
            else if (settingsDict?.ContainsKey(identifier) ?? false)
            {
                settingsDict.Remove(identifier);
            }
        }
        catch (Exception ex)
        {
            // Without a communicator, the exception propagates to the caller of Save.
            if (userCommunicator?.Value != null)
            {
                userCommunicator.Value.Error("Benutzereinstellungen", $"Benutzereinstellungen konnten im Control '{identifier}' nicht gesetzt werden.\n" + ex.Message, ex);
            }
            else
            {
                throw;
            }
        }
    }

    public event System.ComponentModel.CancelEventHandler Restoring;
    public event System.EventHandler CreatingDefaultSettings;
    public event System.EventHandler Restored;
    public event System.ComponentModel.CancelEventHandler Saving;
    public event System.EventHandler Saved;

    private void OnCreatingDefaultSettings()
    {
        CreatingDefaultSettings?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Returns false when any handler set Cancel.
    /// </summary>
    protected virtual bool OnRestoring()
    {
        var e = new System.ComponentModel.CancelEventArgs();
        Restoring?.Invoke(this, e);
        return !e.Cancel;
    }

    protected virtual void OnRestored()
    {
        Restored?.Invoke(this, EventArgs.Empty);
    }

    protected virtual bool OnSaving()
    {
        var e = new System.ComponentModel.CancelEventArgs();
        Saving?.Invoke(this, e);
        return !e.Cancel;
    }

    protected virtual void OnSaved()
    {
        Saved?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// With AutoSave on, the items are first saved into the dictionary; the dictionary is then
    /// always written to the store.
    /// </summary>
    public void MakePersistent()
    {
        Debug(Logger, this, (string)null, null, nameof(MakePersistent));

        if (AutoSave)
        {
            Save();
        }

        Write();
    }
}
