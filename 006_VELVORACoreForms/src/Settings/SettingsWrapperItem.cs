/*
 * Adapts an ISettings object into a settings item whose saved and restored data is its Settings
 * property.
 */
using System.Windows.Forms;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.Core.Forms.Settings;

public class SettingsWrapperItem : DataSettingsItem
{
    public SettingsWrapperItem( string name, Control control, ISettings settings )
        : base( name, control, () => settings.Settings, o => settings.Settings = o )
    {
    }
}
