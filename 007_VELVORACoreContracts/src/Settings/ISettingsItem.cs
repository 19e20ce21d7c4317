/*
 * Declares one settings item: Name, Control, a Tag, restore from data, and save guarded by
 * CanSaveSettings.
 */
namespace VELVORA.Core.Contracts.Settings
{
    public interface ISettingsItem
    {
        string Name { get; }
        string Control { get; }
        object Tag { get; set; }
        
        void RestoreSettings(object data);
        bool CanSaveSettings();
        object SaveSettings();
    }
}
