using VELVORA.GEObüro.Settings;

namespace VELVORA.GEObüro.Forms
{
    /// <summary>
    /// Gives access to the store that keeps the settings of each control as a row of its own.
    /// </summary>
    public interface IDetailSettingsStoreProvider
    {
        DetailSettingsStore DetailSettingsStore { get; }
    }
}
