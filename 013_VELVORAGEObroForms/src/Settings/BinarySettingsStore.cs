/*
 * Keeps settings as binary-serialized byte arrays in BenutzerEinstellungen under the store's Name.
 * Serialize and DeSerialize catch every exception and report it to the user through the user
 * communicator instead of throwing. A failed save is therefore invisible to callers, and a failed
 * read returns null, which Load then replaces with DefaultSettings.
 */
namespace VELVORA.GEObüro.Forms.Settings;

using VELVORA.GEObüro.Data;
using NLog;
using System;
using System.Windows.Forms;
using VELVORA.GEObüro.Data.Models;
using VELVORA.Core.Contracts.Settings;
using Core.Forms;
using Core.Forms.Settings;
using Core.Data;

public class BinarySettingsStore : BaseSettingsStore
{
    private readonly BinarySerializer binarySerializer = new();

    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    public BinarySettingsStore(string name,BenutzerEinstellungen benutzerEinstellungen)
    {
        BenutzerEinstellungen = benutzerEinstellungen;
        Name = name;
    }

    public override bool ExistData()
    {
        // An entry that exists but holds null counts as absent.
        return BenutzerEinstellungen.GetDataBy(Name) != null;
    }

    protected override object? LoadData()
    {
        return DeSerialize(Name);
    }

    protected override void SaveData(object? data)
    {
        Serialize(Name,data);
    }

    /// <summary>
    /// Discards unsaved changes by reading the persisted state again, which raises Loading and
    /// Loaded once more.
    /// </summary>
    public override object? RejectChanges()
    {
        return Load();
    }

    public override ISettingsContainer GetContainerBy(string identifier)
    {
        // Each call returns a new container that carries only the identifier and no data.
        return new SettingsContainer { Identifier = identifier };
    }

    public void Serialize(string name, object? o)
    {
        byte[]? buf;
        try
        {
            // A null object is written as a null buffer rather than being serialized.
            buf = o != null ? binarySerializer.Serialize(o) : null;
            // The write runs inside ExceptionHandlerForDbConnectionKillStatus.Execute. Anything
            // that is still thrown ends in the catch below.
            ExceptionHandlerForDbConnectionKillStatus.Execute(() => BenutzerEinstellungen.SetData(name,buf));
        }
        catch (Exception e)
        {
            CoreFactory.CreateUserCommunicator(null).Error("Benutzereinstellungen", $"kann Benutzereinstellung {name} nicht speichern: {e.Message}");
        }
    }

    public object? DeSerialize(string name)
    {
        try
        {
            // If BenutzerEinstellungen reports no data at all, null is returned without looking up
            // the name.
            if (!BenutzerEinstellungen.ExistData())
            {
                return null;
            }

            var buf = BenutzerEinstellungen.GetDataBy(name);
            return buf != null ? binarySerializer.Deserialize(buf) : null;
        }
        catch (Exception e)
        {
            CoreFactory.CreateUserCommunicator(null).Error(Application.ProductName, $"kann Benutzereinstellung {name} nicht lesen:\n {e.Message}");
            return null;
        }
    }
}
