/*
 * Groups the settings items that one consumer registers with a shared controller, so they can be
 * restored and removed together. Call Add for each item, then Initialize to restore them, and
 * Shutdown at the end. Shutdown saves all of the controller's items when AutoSave is on, then
 * removes only the names registered here.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.Core.Forms.Settings;

/// <summary>
///     A helper class that provides a narrow API for exchange of <see cref="ISettingsController" /> instance for a user of
///     <see cref="ISettingsController" />.
/// </summary>
public class SettingsParentGuard
{
    readonly ISettingsController _settingsController;
    readonly Dictionary<string, ISettingsItem> _nameItems = new();

    public SettingsParentGuard( ISettingsController settingsController ) => this._settingsController = settingsController;

    public void Shutdown()
    {
        if( this._settingsController.AutoSave )
        {
            this._settingsController.Save();
        }

        foreach( string name in this._nameItems.Keys )
        {
            this._settingsController.SettingItemProvider.Remove( name );
        }
    }

    public void Add( string name, ISettingsItem item )
    {
        // A duplicate name throws here, before the controller's provider is touched.
        this._nameItems.Add( name, item );
        this._settingsController.SettingItemProvider.AddSettingItem( name, item );
    }

    public void Initialize()
    {
        foreach( var f in this._nameItems )
        {
            this._settingsController.Restore( f.Key, f.Value );
        }
    }
}
