/*
 * Stores named settings containers per user as detail rows of a BenutzerEinstellungen entry
 * identified by Name. LoadData finds the entry, loads its detail repository into details and
 * indexes the rows by identifier. When no entry exists, an optional SetDefaultData delegate can
 * supply defaults. GetContainerBy hands out cached containers, and RejectChanges reloads from the
 * repository. SaveData writes a dictionary of containers back, creating the entry if needed, or
 * deletes all rows when passed null.
 */
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.IO;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Settings;

public class DetailSettingsStore : BaseSettingsStore
{
    private readonly IDbConnector connector;
    private BenutzerEinstellungenDetailsRepository details;
    private static Logger Logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Maps identifiers to containers; LoadData and RejectChanges rebuild it, and SaveData replaces
    /// it with the dictionary it is given.
    /// </summary>
    private IDictionary<string, ISettingsContainer> settingsDict = new Dictionary<string, ISettingsContainer>();

    public DetailSettingsStore(string name, IDbConnector connector, int userID)
    {
        Name = name;
        this.connector = connector;
        BenutzerEinstellungen = new BenutzerEinstellungen(connector, userID);
    }

    public override ISettingsContainer GetContainerBy(string identifier)
    {
        // A container whose detail row was deleted counts as missing; the new empty container is
        // returned but not added to the dictionary.
        if(!settingsDict.TryGetValue(identifier, out ISettingsContainer container) || SettingsWurdenGelöscht(container))
        {
            container = new SettingsContainer() { Identifier = identifier };
        }
        return container;
    }

    private bool SettingsWurdenGelöscht(ISettingsContainer container)
    {
        return container is BenutzerEinstellungenDetails details && details.Row.RowState == DataRowState.Deleted;
    }

    public override bool ExistData()
    {
        return BenutzerEinstellungen.GetIdBy(Name, false).HasValue;
    }

    public Func<Func<IDataTableRepository>, IDataTableRepository> SetDefaultData { get; set; }

    public override object RejectChanges()
    {
        // Returns null when nothing was loaded from the database, including when only
        // SetDefaultData supplied values.
        if (details == null)
        {
            return null;
        }
        details.RejectChanges();
        details.ReloadDetails();
        settingsDict.Clear();
        FillSettingsDict(details);
        return settingsDict;
    }

    protected override object LoadData()
    {
        int? settingsId = BenutzerEinstellungen.GetIdBy(Name, false);
        details = settingsId.HasValue ? new BenutzerEinstellungenDetailsRepository(connector, settingsId.Value) : null;

        settingsDict.Clear();
        BenutzerEinstellungenDetailsRepository detailsToProcess = details;
        if (detailsToProcess == null && SetDefaultData != null)
        {
            // The delegate gets a factory for a repository with id -1 and must return a
            // BenutzerEinstellungenDetailsRepository, or the cast throws. The result is not kept
            // in details, so a later save creates a new repository.
            detailsToProcess = (BenutzerEinstellungenDetailsRepository)SetDefaultData(() => new BenutzerEinstellungenDetailsRepository(connector, -1));
            detailsToProcess?.ReloadDetails();
        }
        FillSettingsDict(detailsToProcess);
        return settingsDict;
    }

    private void FillSettingsDict(BenutzerEinstellungenDetailsRepository details)
    {
        if (details == null)
        {
            return;
        }

        foreach (BenutzerEinstellungenDetails detail in details.Details)
        {
            // Dictionary.Add throws if two details share an identifier.
            settingsDict.Add(detail.Identifier, detail);
        }
    }

    protected override void SaveData(object data)
    {
        try
        {
            var settingsId = BenutzerEinstellungen.GetIdBy(Name, true);
            // A switch is needed when no entry exists yet or when the entry found differs from the
            // one details was loaded for; e.g. details for id 5 and GetIdBy returning 8 makes
            // SwitchTo(8) run.
            bool forceSwitch = !settingsId.HasValue || (settingsId.HasValue && details != null && settingsId.Value != details.BenutzereinstellungenId);
            if (!settingsId.HasValue)
            {
                settingsId = BenutzerEinstellungen.Create(Name);
            }
            if (details == null)
            {
                // A repository created here already belongs to settingsId, so no switch is needed.
                forceSwitch = false;
                details = new BenutzerEinstellungenDetailsRepository(connector, settingsId.Value);
            }
            if (data != null)
            {
                settingsDict = (IDictionary<string, ISettingsContainer>)data;
                foreach (string key in settingsDict.Keys)
                {
                    ISettingsContainer settingsItem = settingsDict[key];
                    if (settingsItem != null)
                    {
                        MigrateToDetails(settingsItem);
                    }
                }

                if (forceSwitch || (details is not null && details.HasChanges()))
                {
                    details.SwitchTo(settingsId.Value);
                }
            }
            else
            {
                // With null data every detail row is deleted, and the identifiers of rows that are
                // not detached are removed from the dictionary.
                foreach (BenutzerEinstellungenDetails detail in details.Details)
                {
                    if (detail.Row.RowState != DataRowState.Detached)
                    {
                        settingsDict.Remove(detail.Identifier);
                    }
                    detail.Row.Delete();
                }
            }
            if (details.HasChanges())
            {
                details.Save();
            }
        }
        catch (Exception ex)
        {
            LogWriter.Debug(Logger, typeof(GEObüroRegistry), "Beim speichern der Settings kam es zu einem Absturz.", ex);
        }
    }

    private void MigrateToDetails(ISettingsContainer container)
    {
        // Matches an existing non-detached row by identifier, otherwise creates a new one and adds
        // it below; Name takes the identifier when the container has none.
        BenutzerEinstellungenDetails currentSetting = details.Details.Where(d => d.Row.RowState != DataRowState.Detached && d.Identifier == container.Identifier).FirstOrDefault();
        if (currentSetting == null)
        {
            currentSetting = details.CreateNew();
            currentSetting.Identifier = container.Identifier;
        }
        currentSetting.Name = container.Name ?? container.Identifier;
        currentSetting.Control = container.Control;
        currentSetting.Data = container.Data;

        if (currentSetting.Row.RowState == DataRowState.Detached)
        {
            details.Add(currentSetting);
        }
    }
}
