/*
 * ConvertTo passes the dictionary through unchanged, and ConvertFrom returns null when the data is
 * not that dictionary type.
 */
using System.Collections.Generic;

namespace VELVORA.Core.Forms.Settings;

public sealed class SettingsContainerConverter : Contracts.Settings.ISettingsContainerConverter
{
    public object ConvertTo(IDictionary<string, Contracts.Settings.ISettingsContainer> dictionary)
    {
        return dictionary;
    }

    public IDictionary<string, Contracts.Settings.ISettingsContainer>? ConvertFrom(object data)
    {
        return data as IDictionary<string, Contracts.Settings.ISettingsContainer>;
    }
}
