/*
 * Persists one settings object per file path with BinaryFormatter and raises before/after events
 * around each load and save. Load reads the whole file, Save overwrites it or deletes it when
 * given null, and RejectChanges simply rereads the file. GetContainerBy hands out a new container
 * carrying only the identifier.
 */
namespace VELVORA.GEObüro.Forms.Settings;

using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Contracts.Settings;
using Core.Forms.Settings;

/// <summary>
/// die Benutzereinstellungen werden in eine Datei im Anwendungsdatenverzeichnis gespeichert
/// </summary>
public class BinaryFileStore : ISettingsStore
{
    private readonly string path;
    private bool autoSave = true;

    public BinaryFileStore(string name, string path)
    {
        Name = name;
        this.path = path;
    }

    #region ISettingsStore Members

    public string Name { get; private set; }

    public bool AutoSave
    {
        get => autoSave;
        set => autoSave = value;
    }

    /// <summary>
    /// Returned by Load when the file deserializes to null; a read failure returns null instead.
    /// </summary>
    public object? DefaultSettings { get; set; }

    public event EventHandler? Loaded;

    public event CancelEventHandler? Loading;

    public event EventHandler? Saved;

    public event CancelEventHandler? Saving;

    public bool ExistData()
    {
        return File.Exists(path);
    }

    public object? Load()
    {
        OnLoading();
        try
        {
            using var fs = new FileStream(path, FileMode.Open);
            // The binder is attached only for reading; Save writes with a plain formatter.
            var f = new BinaryFormatter { Binder = new AdjustAssemblyBinder() };
            return f.Deserialize(fs) ?? DefaultSettings;
        }
        catch
        {
            // ignored
        }
        finally
        {
            // Sits in finally, so Loaded follows a failed read as well as a successful one.
            OnLoaded();
        }

        return null;
    }

    public void Save(object? data)
    {
        OnSaving();
        if (data != null)
        {
            try
            {
                var f = new BinaryFormatter();
                // FileMode.Create truncates an existing file, so earlier contents are replaced.
                using var fs = new FileStream(path, FileMode.Create);
                f.Serialize(fs, data);
            }
            catch
            {
                // ignored
            }
        }
        else
        {
            // Null data means no settings, so the file is removed and a later ExistData returns
            // false.
            File.Delete(path);
        }
        OnSaved();
    }

    #endregion

    #region event methode

    protected virtual bool OnLoading()
    {
        var e = new CancelEventArgs();
        Loading?.Invoke(this, e);
        return !e.Cancel;
    }

    protected virtual void OnLoaded()
    {
        Loaded?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnSaved()
    {
        Saved?.Invoke(this, EventArgs.Empty);
    }

    protected virtual bool OnSaving()
    {
        var e = new CancelEventArgs();
        Saving?.Invoke(this, e);
        return !e.Cancel;
    }

    #endregion

    public ISettingsContainer GetContainerBy(string identifier)
    {
        return new SettingsContainer { Identifier = identifier };
    }

    /// <summary>
    /// Drops in-memory changes by rereading the saved file, with the same events and fallbacks as
    /// Load.
    /// </summary>
    public object? RejectChanges()
    {
        return Load();
    }
}
