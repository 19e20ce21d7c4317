/*
 * Provides the shared load and save flow for settings stores, while subclasses supply the actual
 * reading and writing. Load and Save each raise a cancelable Loading or Saving event first, then
 * call LoadData or SaveData, and always raise Loaded or Saved at the end. Name is the key for this
 * store's entry in BenutzerEinstellungen, which also holds the AutoSave flag. Subclasses must set
 * BenutzerEinstellungen and Name before AutoSave, Load or Save is used.
 */
namespace VELVORA.GEObüro.Forms.Settings;

using VELVORA.Core.Contracts.Settings;
using System;
using System.ComponentModel;
using VELVORA.GEObüro.Data.Models;
using Core.Contracts;

public abstract class BaseSettingsStore : ISettingsStore
{
    /// <summary>
    /// Load returns this value when LoadData yields null.
    /// </summary>
    public object? DefaultSettings { get; set; }
    public BenutzerEinstellungen BenutzerEinstellungen { get; protected set; } = null!;

    public string Name { get; protected set; } = null!;

    public bool AutoSave
    {
        // AutoSave is not kept in this object: reads and writes go through BenutzerEinstellungen
        // under Name.
        get => BenutzerEinstellungen.GetAutoSaveBy(Name);
        set => BenutzerEinstellungen.SetAutoSave(Name, value);
    }

    public event CancelEventHandler Loading = null!;
    public event CancelEventHandler Saving = null!;

    #region overrides

    public abstract bool ExistData();

    protected abstract object? LoadData();

    protected abstract void SaveData(object? data);

    public abstract ISettingsContainer GetContainerBy(string identifier);

    public abstract object? RejectChanges();

    #endregion

    public object? Load()
    {
        object? o = null;
        try
        {
            // If a Loading handler cancels, LoadData is skipped and Load returns null, not
            // DefaultSettings.
            if (OnLoading())
            {
                o = LoadData();
                o ??= DefaultSettings;
            }
        }
        finally
        {
            // Loaded is raised in finally, so it fires even when loading was cancelled or LoadData
            // threw. An exception still propagates after the event.
            OnLoaded(this, EventArgs.Empty);
        }
        return o;
    }

    public void Save(object? data)
    {
        try
        {
            if (OnSaving())
            {
                SaveData(data);
            }
        }
        finally
        {
            // Saved is likewise raised after a cancelled or failed save.
            OnSaved(this, EventArgs.Empty);
        }
    }

    protected virtual bool OnLoading()
    {
        var e = new CancelEventArgs();
        // All handlers share one CancelEventArgs, so a later handler can reset a Cancel set by an
        // earlier one.
        Loading?.Invoke(this, e);
        return !e.Cancel;
    }

    protected virtual bool OnSaving()
    {
        var e = new CancelEventArgs();
        Saving?.Invoke(this, e);
        return !e.Cancel;
    }

    #region event methode

    public event EventHandler? Loaded;

    protected virtual void OnLoaded(object sender, EventArgs e)
    {
        Loaded?.Invoke(sender, e);
    }

    public event EventHandler? Saved;

    protected virtual void OnSaved(object sender, EventArgs e)
    {
        Saved?.Invoke(sender, e);
    }

    #endregion
}
