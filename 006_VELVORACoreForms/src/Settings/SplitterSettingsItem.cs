/*
 * Persists a DevExpress splitter's SplitPosition under the given name, reporting the splitter's
 * type name as Control.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.Core.Forms.Settings;

public class SplitterSettingsItem : ISettingsItem
{
    readonly SplitterControl _splitter;

    public string Name { get; private set; }

    public string Control { get; private set; }

    public object Tag { get; set; }

    public SplitterSettingsItem( string guid, SplitterControl splitter )
    {
        this._splitter = splitter;
        this.Name = guid;
        this.Control = splitter.GetType().Name;
    }

    public void RestoreSettings( object data )
    {
        // Data that is not a boxed int, including null, leaves the position unchanged.
        if( data is int i )
        {
            this._splitter.SplitPosition = i;
        }
    }

    public object SaveSettings()
    {
        return this._splitter.SplitPosition;
    }

    public bool CanSaveSettings()
    {
        // A hidden splitter reports false, so its stored position is kept.
        return this._splitter.Visible;
    }
}
