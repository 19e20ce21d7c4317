/*
 * Reports whether a provider exposes exactly the given controller. A null provider gives false,
 * and the stores are compared before the controllers are compared by reference.
 */
namespace VELVORA.GEObüro.Forms.Settings;

using VELVORA.Core.Contracts.Settings;

public class SettingsControllerComparer
{
    public static bool IsEqual(ISettingsControllerProvider? settingsControllerProvider, ISettingsController settingsController)
    {
        if (settingsControllerProvider == null)
        {
            return false;
        }

        if (settingsControllerProvider.SettingsController.Store != settingsController.Store)
        {
            return false;
        }

        return settingsControllerProvider.SettingsController == settingsController;
    }
}
