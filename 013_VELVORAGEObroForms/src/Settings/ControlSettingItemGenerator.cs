/*
 * Walks the control tree below parent depth-first, collecting every ISettings control under a
 * dotted path built from its ancestors' names. Each collected control is then wrapped in a
 * SettingsWrapperItem. Generate rebuilds settingsDict on every call, so the result reflects the
 * current tree. QueringSettingsItems subscribers can adjust the finished dictionary before it is
 * returned. GetSettingsItem only knows names found by the most recent Generate.
 */
namespace VELVORA.GEObüro.Forms.Settings;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Settings;
using Core.Forms;
using Core.Forms.Settings;

/// <summary>
/// läuft die Kinderkontrollen ab und nimmt die ISettings Kontrollen auf
/// </summary>
/// <remarks>
/// die Kontrollen muß mit HandleCreate in die Oberfläche
/// eingebunden sein sonst wird die Settings-Properties nicht an die Kontrolle weitergereicht (SplitContainer)
/// </remarks>
public class ControlSettingItemGenerator : ISettingItemGenerator
{
    /// <summary>
    /// Maps each path to its ISettings control, as found by the last walk.
    /// </summary>
    private readonly Dictionary<string, ISettings> settingsDict = new();
    private readonly Control parent;

    public ControlSettingItemGenerator(Control parent)
    {
        this.parent = parent;
        ExceptControls = new ArrayList();
    }

    public ArrayList ExceptControls { get; private set; }

    public event Action<Dictionary<string, ISettingsItem>>? QueringSettingsItems;

    public IDictionary<string, ISettingsItem> Generate()
    {
        QuerySettings();
        Dictionary<string, ISettingsItem> d = new ();
        foreach (var o in settingsDict.Keys)
        {
            var i = GetSettingsItem(o);
            d.Add(o, i);
        }

        // Handlers receive the same dictionary instance that is returned, so their changes reach
        // the caller.
        QueringSettingsItems?.Invoke(d);
        return d;
    }

    private void QuerySettings()
    {
        // The walk is prefixed with parent's own ancestor path, so keys match what
        // ControlPath.GetBasename produces for the same controls.
        var basename = ControlPath.GetBasename(parent);
        settingsDict.Clear();
        QuerySettings(parent, basename);
    }

    private void QuerySettings(Control? ctrl, string basename)
    {
        // An unnamed control ends the walk for its whole subtree, as does a control listed in
        // ExceptControls.
        if (ctrl == null || ctrl.Name.Length == 0 || ExceptControls.Contains(ctrl))
        {
            return;
        }

        var s = ctrl as ISettings;
        var name = basename + GetName(ctrl);
        if (s != null)
        {
            settingsDict[name] = s;
        }
        else if (settingsDict.ContainsKey(name))
        {
            settingsDict.Remove(name);
        }

        // Children get this control's full path plus a dot, for example "F.split.Panel1.grid".
        QueryNextControl(ctrl, name);
    }

    private string GetName(Control ctrl)
    {
        if (ctrl is Form f)
        {
            return FormName.IdentName(f);
        }

        return ctrl.Name;
    }

    private void QueryNextControl(Control ctrl, string name)
    {
        name += ".";
        foreach (Control o in ctrl.Controls)
        {
            QuerySettings(o, name);
        }

        // Panel1 and Panel2 are walked explicitly as well. A control reached twice reassigns the
        // same key through the indexer, so no duplicate entry arises.
        if (ctrl is SplitContainer s)
        {
            QuerySettings(s.Panel1, name);
            QuerySettings(s.Panel2, name);
        }
    }

    public ISettingsItem GetSettingsItem(string name)
    {
        // Throws for a name that the last walk did not collect. The ISettings object must also be
        // a Control.
        ISettings s = settingsDict[name];
        return new SettingsWrapperItem(name, (Control)s, s);
    }
}
