/*
 * Turns the control-to-path map of a ControlPathProvider into settings items keyed by path.
 * Generate first registers the form itself under its FormName.IdentName if the form is not yet in
 * the map. It then wraps every registered control except those listed in ExceptControls. Each
 * control is cast to ISettings, so only such controls may be registered.
 */
namespace VELVORA.GEObüro.Forms.Settings;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Settings;
using Core.Forms;
using Core.Forms.Settings;

public class ControlPathProviderGenerator
{
    private readonly ControlPathProvider provider;
    private readonly Func<Form> getForm;

    public ControlPathProviderGenerator(ControlPathProvider provider, Func<Form> form)
    {
        getForm = form;
        this.provider = provider;
    }

    /// <summary>
    /// The controls that Generate leaves out.
    /// </summary>
    public ArrayList ExceptControls { get; } = new ArrayList();

    public IDictionary<string, ISettingsItem> Generate()
    {
        var f = getForm();
        if (!provider.ControlIdentifier.ContainsKey(f))
        {
            var n = FormName.IdentName(f);
            provider.ControlIdentifier.Add(f, n);
        }

        var c = new Dictionary<string, ISettingsItem>();
        foreach (Control o in provider.ControlIdentifier.Keys)
        {
            if (ExceptControls.Contains(o))
            {
                continue;
            }

            var n = provider.ControlIdentifier[o];
            // Dictionary.Add throws if two controls are registered under the same path.
            c.Add(n, new SettingsWrapperItem(n, o, (ISettings)o));
        }
        return c;
    }

    public ISettingsItem? GetSettingsItem(string name)
    {
        // Returns null when TryGetKey finds no control for name. ExceptControls is not consulted
        // here.
        if (provider.ControlIdentifier.TryGetKey(name, out var c))
        {
            return new SettingsWrapperItem(name, c, (ISettings)c);
        }

        return null;
    }
}
