/*
 * Declares two-way conversion between an object and a string-keyed dictionary of settings
 * containers.
 */
using System.Collections.Generic;

namespace VELVORA.Core.Contracts.Settings
{
    public interface ISettingsContainerConverter
    {
        object ConvertTo(IDictionary<string, ISettingsContainer> dictionary);
        IDictionary<string, ISettingsContainer> ConvertFrom(object data);
    }

}
