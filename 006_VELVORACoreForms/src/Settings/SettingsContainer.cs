/*
 * Property bag carrying one setting's identifier, data, display name and control type.
 */
namespace VELVORA.Core.Forms.Settings;

public class SettingsContainer : Contracts.Settings.ISettingsContainer
{
    public string? Identifier { get; set; }

    public object? Data { get; set; }

    public string? Name { get; set; }

    public string? Control { get; set; }
}
