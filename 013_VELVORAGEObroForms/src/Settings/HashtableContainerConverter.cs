/*
 * Converts between named settings containers and a Hashtable keyed by container identifier.
 * Containers with null Data are left out, so after a round trip they are missing rather than
 * empty.
 */
namespace VELVORA.GEObüro.Forms.Settings;

using VELVORA.Core.Contracts.Settings;
using System.Collections;
using System.Collections.Generic;
using Core.Forms.Settings;

public class HashtableContainerConverter : ISettingsContainerConverter
{
    public object ConvertTo(IDictionary<string, ISettingsContainer> dictionary)
    {
        var h = new Hashtable();
        foreach (var l in dictionary)
        {
            var o = l.Value.Data;
            if (o != null)
            {
                // The key is the container's Identifier, not the dictionary key. A duplicate
                // Identifier makes Hashtable.Add throw.
                h.Add(l.Value.Identifier, o);
            }
        }

        return h;
    }

    public IDictionary<string, ISettingsContainer> ConvertFrom(object? data)
    {
        // Any input that is not a Hashtable, including null, yields an empty dictionary. Hashtable
        // keys must be strings for the foreach cast to succeed.
        var t = data as Hashtable;
        var d = new Dictionary<string, ISettingsContainer>();
        if (t != null)
        {
            foreach (string o in t.Keys)
            {
                var c = new SettingsContainer { Identifier = o, Data = t[o] };
                d.Add(o, c);
            }
        }

        return d;
    }
}
