using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.Core.Forms.Settings;

/// <summary>
/// Keeps the size of a control (e.g. a drop-down panel the user resized), stored as "width;height".
/// </summary>
public class ControlSizeSettingsItem : ISettingsItem
{
    private readonly Control control;

    public ControlSizeSettingsItem(Control control)
    {
        this.control = control;
        Name = control.Name;
        Control = control.GetType().Name;
    }

    public string Name { get; private set; }

    public string Control { get; private set; }

    public object Tag { get; set; }

    /// <summary>
    /// Data that is no stored size is ignored and the current size kept.
    /// </summary>
    public void RestoreSettings(object data)
    {
        var teile = (data as string)?.Split(';');
        if (teile != null && teile.Length == 2 && int.TryParse(teile[0], out int breite) && int.TryParse(teile[1], out int hoehe) && breite > 0 && hoehe > 0)
        {
            control.Size = new Size(breite, hoehe);
        }
    }

    public object SaveSettings()
    {
        return control.Width + ";" + control.Height;
    }

    public bool CanSaveSettings()
    {
        return true;
    }
}
