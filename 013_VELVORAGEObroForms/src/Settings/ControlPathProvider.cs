/*
 * Extender provider that gives ISettings controls a designer-visible Path property and keeps each
 * control's settings identifier in pathDict. A path set through SetPath is stored directly.
 * Otherwise, at runtime GetPath builds a path from PrefixName and the control's parent chain and
 * caches it. ControlPathProviderGenerator reads this dictionary to build settings items.
 */
namespace VELVORA.GEObüro.Forms.Settings;

using VELVORA.Core.Contracts.Settings;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Forms.Settings;

[ProvideProperty("Path", typeof(Control))]
public class ControlPathProvider : Component, IExtenderProvider
{
    /// <summary>
    /// Keyed by control reference. Add keeps the first path registered for a control, while SetPath
    /// overwrites it.
    /// </summary>
    private readonly Dictionary<Control, string> pathDict = new();

    public ControlPathProvider()
    {
    }

    public ControlPathProvider(IContainer container)
    {
        container.Add(this);
    }

    public Dictionary<Control, string> ControlIdentifier => pathDict;

    [DefaultValue("")]
    public string? PrefixName { get; set; }

    [DefaultValue(false)]
    public bool Reset
    {
        // Reset works as a designer command: setting it to true clears every cached path, and
        // reading it always gives false.
        get => false;
        set
        {
            if (value)
            {
                ControlIdentifier.Clear();
            }
        }
    }

    #region IInheritProvider Members

    public bool CanExtend(object extendee)
    {
        return extendee is ISettings;
    }

    /// <summary>
    /// sollte in das Objekt GBControl eingebettet werden
    /// da sonst der gleicher Name zwei verschiedene Container-Kontrollen reitbrechmen
    /// </summary>
    /// <param name="control"></param>
    /// <returns></returns>
    [ExtenderProvidedProperty]
    [DefaultValue("")]
    public string GetPath(Control control)
    {
        var n = string.Empty;
        // While Designer.DesignMode is set, the path stays empty and nothing is cached.
        if (!Designer.DesignMode)
        {
            // Without a PrefixName, an empty string is returned even for cached controls. With
            // one, a cached path comes back through TryGetValue.
            if (!string.IsNullOrEmpty(PrefixName) && !ControlIdentifier.TryGetValue(control, out n))
            {
                n = ControlPath.GetBasename(control) + control.Name;
                // Drops as many leading characters as "GBControl" has. Example: basename
                // "GBControlKunde." plus name "txtName" becomes "Kunde.txtName", and with
                // PrefixName "P" the result is "P.ObjektPKunde.txtName".
                n = n.Remove(0, "GBControl".Length);
                n = $"{PrefixName}.Objekt{PrefixName}{n}";
                Add(control, n);
            }
        }
        return n;
    }

    [ExtenderProvidedProperty]
    public void SetPath(Control control, string path)
    {
        // Null or empty paths are ignored, so the designer's default "" never clears a path.
        if (!string.IsNullOrEmpty(path))
        {
            ControlIdentifier[control] = path;
        }
    }

    public void Add(Control control, string format)
    {
        if (!ControlIdentifier.ContainsKey(control))
        {
            ControlIdentifier.Add(control, format);
        }
    }

    #endregion
}
